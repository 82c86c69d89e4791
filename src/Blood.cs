/*
 * Flat blood mark that spreads and drifts for a random 4 to 7 seconds, then stays in place until
 * it is removed after 900 seconds or touched by an object named Broom or deckbrush.
 */
using UnityEngine;

public class Blood : MonoBehaviour {
	Vector3 vec;
	private float timer2 =900f;
	private float timer=6f;
	private float speed=1.0f;
	void Start () {
		vec = new Vector3(Random.Range(-0.1f,0.1f),0.0f,Random.Range(-0.1f,0.1f))*0.01f;
		timer=Random.Range(4.0f,7.0f);
		transform.position+=new Vector3(Random.Range(-0.2f,0.2f),0.0f,Random.Range(-0.2f,0.2f));
		transform.localScale =new Vector3(0.03f,0.001f,Random.Range(0.02f,0.04f));
	}

	void Update () {
		if(timer2>=0.0f){
			timer2-=Time.deltaTime;
		}else{
			Destroy(this.gameObject);
			return;
		}
		if(timer>=0.0f){
			timer-=Time.deltaTime;
		}
		if(timer>0.0f){

			// Growth rate falls by 0.1 per second but never below 0.2, so the spreading slows
			// without fully stopping.
			speed-=Time.deltaTime*0.1f;
			if(speed<0.2f){
				speed=0.2f;
			}
			transform.localScale+=new Vector3(0.1f,0.0f,0.1f) *Time.deltaTime*speed;
			transform.position+=vec *Time.deltaTime;
		}

	}
	void OnTriggerEnter(Collider other) {

		if(other.gameObject.name=="Broom" ||other.gameObject.name=="deckbrush"){
			Destroy(this.gameObject);
			return;
		}

		return; 

	}
}
