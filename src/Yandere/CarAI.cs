/*
 * Spawns main.env1.cars vehicles at load, each an even random pick between the Car and
 * Car2prefabs, parented under the /CarAI object.
 */
using UnityEngine;
namespace Yandere
{
	public class CarAI : MonoBehaviour {

		Main main;
		/// <summary>
		/// Waypoint objects that each Car indexes through its next and old fields.
		/// </summary>
		public GameObject[] pt;
		GameObject my;
		public GameObject[] cars;
		int carMax=10;
		float timer= 0.0f;
		int[] cross = new int[] { 
			1,  7, -1,  
			2,  6,  0,  
			3,  5,  1,  
			4,  2, -1,  
			5, 11,  3,  
			6, 10,  2,  
			7,  1, -1,  
			8,  0, -1,  
			9, 15,  7,  
			10, 14,  8,  
			11, 13,  5,  
			12,  4, 10,  
			13, 11, -1,  
			14, 10, 12,  
			15,  9, 13,  
			8, 14, -1  
		};
		void Awake () {
			my = GameObject.Find ("/CarAI");
			if(GameObject.Find("/Main")){
				main = GameObject.Find("/Main").GetComponent<Main>();
			}else{
				return;
			}
			timer= 0.1f;
			carMax=main.env1.cars;
			cars = new GameObject[carMax];
			for (int i = 0; i < carMax; i++) {
				if(Random.Range(0,10000)<5000){
					cars [i] =Instantiate(Resources.Load("Car"),my.transform) as GameObject;
				}else{
					cars [i] =Instantiate(Resources.Load("Car2"),my.transform) as GameObject;
				}

				// Stripping (Clone) keeps the names Car and Car2, which Car.OnTriggerEnter
				// compares against.
				cars [i].name = cars [i].name.Replace ("(Clone)", string.Empty);

			}




		}

		void Update () {



		}
	}
}
