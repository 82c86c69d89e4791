using UnityEngine;
namespace Yandere
{
	[System.Serializable]
	public class Env {
		public int cars = 10;
	}

	public class Main : MonoBehaviour {

		/// <summary>
		/// Game-speed factors; 1 is normal speed.
		/// </summary>
		public static float speed2 = 1f;
		public static float speed4 = 1f;
		/// <summary>
		/// The scene's characters and their objects, in the same order; each character's no is
		/// its index here.
		/// </summary>
		public static Character[] chcc;
		public static GameObject[] ch;
		public Env env1 = new Env();
		public Material[] armBands;
		public AudioClip se34;

		void Start () {
			chcc = FindObjectsOfType<Character>();
			ch = new GameObject[chcc.Length];
			for (int i = 0; i < chcc.Length; i++) {
				chcc[i].no = i;
				ch[i] = chcc[i].gameObject;
			}
		}

		public void pointText(string text, Color color, Vector3 pos){
			var ob = new GameObject("PointText");
			ob.transform.position = pos;
			var mesh = ob.AddComponent<TextMesh>();
			mesh.text = text;
			mesh.color = color;
			Destroy(ob, 1.0f);
		}

		public void playSound(AudioClip clip){
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
}
