/*
 * Drives a vehicle along the waypoint graph held by CarAI, taking damage and stopping for
 * obstacles. Start places it on a random waypoint and picks a neighbour from cross, and Update
 * steers toward that neighbour and picks again on arrival. OnTriggerEnter stops the car behind
 * other vehicles or some named characters and damages others, and fire lowers hp.
 */
using UnityEngine;
namespace Yandere
{
	public class Car : MonoBehaviour {


		Rigidbody rb;
		Main main;
		float timer= 0.0f;
		float speed;
		public int next;
		public int old;
		CarAI cars;
		int carMax;
		/// <summary>
		/// Row n (entries 3n to 3n+2) lists the waypoints reachable from waypoint n, with -1 for no
		/// exit; for example, waypoint 0 can go to 1 or 7.
		/// </summary>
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
		bool stopFlag=false;
		/// <summary>
		/// Movement multiplier kept between 0.1 and 1; the car moves only while it is above 0.1.
		/// </summary>
		private float brake =0.1f;
		private float hp = 20f;
		bool flagSmoke=false;
		private Vector3 offset = new Vector3 (2.164f, 0.871f, -0.405f);

		/// <summary>
		/// Applies a hit: hp drops by pow and the body is pushed along fw and upward; once hp is 0
		/// or less, later hits only push it.
		/// </summary>
		public void fire(Vector3 fw,float pow){
			if(hp <=0.0f){
				rb.AddForce (fw *pow*0.2f+Vector3.up *pow*0.2f ,ForceMode.Impulse);
				return;
			}
			hp-=pow;
			main.pointText("-"+pow,Color.yellow,transform.position+offset);

			rb.AddForce (fw *pow*0.2f+Vector3.up *pow*0.2f ,ForceMode.Impulse);

			if(hp <=5.0f && flagSmoke==false ){
				flagSmoke=true;
				var eff=Instantiate(Resources.Load("Smoke"), transform.position, Quaternion.identity,this.transform) as GameObject;
				eff.transform.localPosition=offset;
				Destroy(eff,20.0f);
			}
			if(hp <=0.0f){

				var eff=Instantiate(Resources.Load("Explosion"), transform.position, Quaternion.identity,this.transform) as GameObject;
				eff.transform.localScale=new Vector3(5,5,5);
				eff.transform.localPosition=offset;
				Destroy(eff,6.0f);
				var eff2=Instantiate(Resources.Load("Eff_Fire_Fix"), Vector3.zero, Quaternion.identity,this.transform) as GameObject;
				eff2.transform.localPosition=offset;
				Destroy(eff2,30.0f);
				main.playSound(main.se34);

			}

		}
		void Start () {

			if(GameObject.Find("/Main")){
				main = GameObject.Find("/Main").GetComponent<Main>();
			}else{
				return;
			}
			if(GameObject.Find("/CarAI")){
				cars = GameObject.Find("/CarAI").GetComponent<CarAI>();
			}else{
				return;
			}
			carMax=main.env1.cars;
			next= Random.Range(0,cars.pt.Length);
			transform.position=cars.pt[next].transform.position;
			speed= Random.Range(8.0f,12.0f);



			// Picks a random neighbour of the start waypoint, skipping -1 entries and trying up to
			// 100 times; the previous waypoint is not excluded here.
			for(int i=0;i<100;i++){
				int temp = cross[3*next+Random.Range (0,3)];
				if(temp==-1)continue;
				old=next;
				next =temp;
				break;
			}

			rb = GetComponent<Rigidbody> ();
		}

		void Update () {
			if(main ==null)return;
			if(hp<=0f){
				return;
			}
			if(timer >0.0f){
				timer -= Time.deltaTime;
			}
			if(timer <=0.0f){
				stopFlag=false;
				float dist =Vector3.Distance (cars.pt[next].transform.position ,transform.position);
				if(dist<1.5f){
					speed=5.0f;
				}

				// Within 0.6 units the car has arrived and picks a neighbour that is neither -1
				// nor the waypoint it came from; if 100 tries fail, next stays unchanged.
				if(dist<0.6f){
					speed= Random.Range(8.0f,12.0f);
					for(int i=0;i<100;i++){
						int temp = cross[3*next+Random.Range (0,3)];
						if(temp==-1)continue;
						if(temp==old)continue;

						old=next;
						next =temp;


						break;
					}

				}
				timer= 0.1f;
			}
			// Braking multiplies by 0.9 each frame and accelerating by 1.1, so from 1.0 a stopping
			// car reaches the 0.1 floor in about 22 frames.
			if(stopFlag==true){
				brake *= 0.9f;
			}else{
				brake *= 1.1f;
			}
			if(brake>=1.0f){
				brake=1.0f;
			}
			if(brake<=0.1f){
				brake=0.1f;
			}
			if(brake>0.1f){
			var rota2 = Quaternion.LookRotation (cars.pt [next].transform.position - transform.position);
			rota2 = Quaternion.Euler (0, rota2.eulerAngles.y, 0);
			Vector3 v = (cars.pt [next].transform.position - transform.position).normalized;
			var pos = transform.position + v *Time.deltaTime *speed*Main.speed2*Main.speed4 *brake;
			transform.SetPositionAndRotation (pos, rota2);
			}
		}
		void OnTriggerEnter(Collider other) {
			if(hp<=0f){
				return;
			}
			if(stopFlag==true){
				return;
			}
			if( other.gameObject.name=="Car"|| other.gameObject.name=="Car2" || other.gameObject.name=="Bus"){
				// The dot product uses the unnormalised offset, so the other vehicle must lie more
				// than 0.5 units ahead along the forward axis to cause a half-second stop.
				float check=Vector3.Dot (transform.forward, (other.gameObject.transform.position - transform.position));
				if(check >0.5f ){
					stopFlag=true;
					timer= 0.5f;
				}

				return;

			}
			var root =other.gameObject.transform.root.gameObject;
			if(root.name=="npc" || root.name=="Sakura" || root.name=="Naoko") {
				stopFlag=true;
				timer= 2.0f;
				return;
			}
			if(root.name=="f02_h_tomoka"
				||root.name=="f05_h_satomi"
				||root.name=="m01_h_satosi"
				||root.name=="p_Naoko"
				||root.name=="p_Sakura"
			) {
				var chara = other.transform.root.gameObject.GetComponent<Character>();
				if(chara!=null){
					chara.getDamage2 (-1,other.name,other.transform.position,transform.forward, 40, 10);
				}
			}

		}

	}

}
