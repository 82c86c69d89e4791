/*
 * Checks car traffic on the 4 x 4 junction grid built by Scene.town: how many cars spawn, which
 * exit a car takes, how it nears a junction, when contacts halt it, and what hitting a character
 * and being shot do. The helpers look up a car's Car component through /CarAI, measure
 * straight-line travel over a run, and build a named collider at a given spot to deliver
 * OnTriggerEnter as physics would. Engine's scene and Main's fields are static, so parallel runs
 * are turned off and the constructor clears the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Yandere;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrafficTests {
	public TrafficTests() => Engine.Clear();

	static Car car(int i) => GameObject.Find("/CarAI").GetComponent<CarAI>().cars[i].GetComponent<Car>();

	static float moved(Car c, float seconds) {
		var pos = c.transform.position;
		Scene.run(seconds);
		return (c.transform.position - pos).magnitude;
	}

	static void contact(Component target, string name, Vector3 pos) {
		var ob = new GameObject(name);
		ob.transform.position = pos;
		target.gameObject.SendMessage("OnTriggerEnter", ob.AddComponent<Collider>());
	}

	[Fact]
	public void CarAISpawnsEnvCarsNamedWithoutClone() {
		Scene.town(3);
		var cars = GameObject.Find("/CarAI").GetComponent<CarAI>().cars;
		Assert.Equal(3, cars.Length);
		// Instantiate names its copies with (Clone), so this checks that each spawned car was
		// given one of the two names.
		Assert.All(cars, c => Assert.Contains(c.name, new[] { "Car", "Car2" }));
		Assert.All(cars, c => Assert.Equal("CarAI", c.transform.parent.name));
	}

	[Fact]
	public void CarAtAJunctionTakesAListedExitButNotTheWayBack() {
		Scene.town(4);
		Engine.Step(1f / 60f);
		for (int i = 0; i < 4; i++) {
			var c = car(i);
			int came = c.old, at = c.next;
			for (int f = 0; f < 600 && c.next == at; f++) Engine.Step(1f / 60f);
			// cross holds three entries per junction, so entries 3*at to 3*at+2 list the exits of
			// junction at.
			var cross = Scene.field<int[]>(c, "cross");
			Assert.Contains(c.next, cross.Skip(3 * at).Take(3));
			Assert.NotEqual(came, c.next);
			Assert.Equal(at, c.old);
		}
	}

	[Fact]
	public void CarComesNearerItsNextJunctionEachFrame() {
		Scene.town(1);
		Engine.Step(1f / 60f);
		var c = car(0);
		var pt = GameObject.Find("/CarAI").GetComponent<CarAI>().pt;
		for (int f = 0; f < 60; f++) {
			int next = c.next;
			float dist = Vector3.Distance(pt[next].transform.position, c.transform.position);
			Engine.Step(1f / 60f);
			// Only frames that keep the same target and start more than 1.5 away from it are
			// checked.
			if (c.next == next && dist > 1.5f)
				Assert.True(Vector3.Distance(pt[next].transform.position, c.transform.position) < dist);
		}
	}

	[Fact]
	public void PedestrianHaltsTheCarTwoSeconds() {
		Scene.town(1);
		Scene.run(1f);
		contact(car(0), "npc", car(0).transform.position + car(0).transform.forward);
		Assert.True(moved(car(0), 0.5f) > 0f);
		// Together these expect the halt to start within 0.5 s of the contact and to end between
		// 1.9 and 2.2 s after it.
		Assert.Equal(0f, moved(car(0), 1.4f));
		Assert.True(moved(car(0), 0.3f) > 0f);
	}

	[Fact]
	public void VehicleAheadHaltsTheCarHalfASecondButNotOneBehind() {
		Scene.town(2);
		Scene.run(1f);
		contact(car(0), "Car", car(0).transform.position + car(0).transform.forward * 3f);
		contact(car(1), "Bus", car(1).transform.position - car(1).transform.forward * 3f);
		Scene.run(0.4f);
		var pos = car(1).transform.position;
		Assert.Equal(0f, moved(car(0), 0.05f));
		Assert.True((car(1).transform.position - pos).magnitude > 0f);
		Assert.True(moved(car(0), 0.3f) > 0f);
	}

	[Fact]
	public void CarHitsPlayerCharacter() {
		Scene.town(1);
		var sakura = Scene.player("p_Sakura", 100, Vector3.zero);
		Scene.run(1f);
		var leg = sakura.FindDeep(sakura.gameObject, "LeftLeg");
		// Rigidbody adds force divided by mass to velocity, and mass is 1. So three equal hits
		// that leave hp at -20 and velocity at forward*30 mean 40 damage and a push of 10 along
		// forward for each hit.
		for (int i = 0; i < 3; i++) car(0).gameObject.SendMessage("OnTriggerEnter", leg.GetComponent<Collider>());
		Assert.Equal(-20f, sakura.hp);
		Assert.True(sakura.isDead);
		Assert.True(Vector3.Distance(car(0).transform.forward * 30f, sakura.rb.velocity) < 1e-3f);
	}

	[Fact]
	public void CarPassesCharacterWhoseRootIsNotAPlayer() {
		Scene.town(1);
		var other = Scene.player("Tomoka", 100, Vector3.zero);
		Scene.run(1f);
		car(0).gameObject.SendMessage("OnTriggerEnter", other.FindDeep(other.gameObject, "LeftLeg").GetComponent<Collider>());
		Assert.Equal(100f, other.hp);
	}

	[Fact]
	public void ShotCarSmokesOnceThenExplodesAndStops() {
		var output = new StringWriter();
		// Captures standard output, where AudioSource writes a sound line for each clip it plays.
		Console.SetOut(output);
		Scene.town(1);
		Scene.run(1f);
		var c = car(0);
		c.fire(c.transform.forward, 8);
		var text = GameObject.Find("/PointText").GetComponent<TextMesh>();
		Assert.Equal("-8", text.text);
		Assert.Equal(Color.yellow, text.color);
		Assert.Equal(1.6f, c.GetComponent<Rigidbody>().velocity.y, 3);
		c.fire(c.transform.forward, 8);
		Assert.Equal(new[] { "Smoke(Clone)" }, c.transform.Cast<Transform>().Select(t => t.name));
		c.fire(c.transform.forward, 8);
		Assert.Equal(new[] { "Smoke(Clone)", "Explosion(Clone)", "Eff_Fire_Fix(Clone)" }, c.transform.Cast<Transform>().Select(t => t.name));
		Assert.Contains("sound: se34", output.ToString());
		// The 1 s run also lets the 1 s Destroy from Main.pointText fall due for the text.
		Assert.Equal(0f, moved(c, 1f));
		Assert.False(text);
	}

	[Fact]
	public void WreckIsOnlyPushed() {
		Scene.town(1);
		Scene.run(1f);
		var c = car(0);
		for (int i = 0; i < 3; i++) c.fire(c.transform.forward, 8);
		Scene.run(1.1f);
		// Read after the run so that the comparison below sees only the fourth shot's push.
		float up = c.GetComponent<Rigidbody>().velocity.y;
		c.fire(c.transform.forward, 8);
		Assert.Equal(-4f, Scene.field<float>(c, "hp"));
		// The 1.1 s run let every earlier text expire, so finding none here means the fourth shot
		// made none.
		Assert.Null(GameObject.Find("/PointText"));
		Assert.Equal(3, c.transform.Cast<Transform>().Count());
		Assert.Equal(up + 1.6f, c.GetComponent<Rigidbody>().velocity.y, 3);
	}
}
