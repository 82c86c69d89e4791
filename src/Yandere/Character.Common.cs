using UnityEngine;

namespace Yandere
{
    public partial class Character : MonoBehaviour
    {
        void Start()
        {
            if(GameObject.Find("/Main")){
                main = GameObject.Find("/Main").GetComponent<Main>();
            }
        }

        /// <summary>
        /// The first object named name at any depth below parent, or null.
        /// </summary>
        public GameObject FindDeep(GameObject parent, string name){
            foreach(Transform child in parent.transform){
                if(child.name == name)
                    return child.gameObject;
                GameObject found = FindDeep(child.gameObject, name);
                if(found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Takes damage from attacker (-1 for none, such as a car) and is pushed along dir with
        /// power as an impulse.
        /// </summary>
        public void getDamage2(int attacker, string part, Vector3 pos, Vector3 dir, int damage, int power){
            hp -= damage;
            rb.AddForce(dir * power, ForceMode.Impulse);
            if(hp <= 0)
                isDead = true;
        }
    }
}
