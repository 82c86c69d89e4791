// Starts the town and plays the engine's part: runs frames, delivers contacts, makes the calls of
// the game's own callers that are not here, and prints what happens.
using System;
using System.Linq;
using UnityEngine;
using Yandere;

// Builds /Main with env1.cars set to 4, and /CarAI with 16 junction points; no frame has run yet.
Scene.town(4);
var sakura = Scene.player("p_Sakura", 100, new Vector3(-20, 0, -20));
// This is read before any Engine.Step, so only the Awake calls made by AddComponent have run on
// CarAI.
var cars = GameObject.Find("/CarAI").GetComponent<CarAI>().cars;
Console.WriteLine("cars under /CarAI: " + string.Join(", ", cars.Select(c => c.name)));
// The first frame runs every Start, and Main.Start numbers the characters, which gives sakura the
// no used next.
Engine.Step(1f / 60f);

// A character comes into view.
sakura.setupNPC2(sakura.no, true);
Console.WriteLine($"setupNPC2({sakura.no}): head {sakura.playerHead.name}, neck {sakura.playerNeck.name}, torso {sakura.playerTorso.name}, "
	+ $"hips {sakura.playerHipmaster.name}, hands {sakura.playerLeftHand.name} {sakura.playerRightHand.name}, mecanim {sakura.mecanim.name}, "
	+ $"skin {sakura.skinRender.name}, balloon {sakura.Baloon.name} with {sakura.FukidasiImage.name}, {sakura.StatusText.name}, "
	+ $"armband {sakura.armBand.name} on {sakura.armBand.transform.parent.name} with {sakura.armBand.sharedMaterial.name} (club {sakura.clubNo})");

// Twenty runs of 60 frames each, one per second, each followed by every car's position and target
// junction.
for (int s = 1; s <= 20; s++) {
	Scene.run(1f);
	foreach (var c in cars)
		Console.WriteLine($"{s,3} s  {c.name,-4} at {c.transform.position} to junction {c.GetComponent<Car>().next}");
}

// Prints when the car halts and when it drives on.
void watch(GameObject car, float seconds) {
	bool moving = true;
	for (int i = 1; i <= seconds * 60; i++) {
		var before = car.transform.position;
		Engine.Step(1f / 60f);
		// Relational > binds before !=, so only a change of state prints: a car that moves through
		// frame 89 and stands still at frame 90 prints halts at 1.50 s.
		if ((car.transform.position - before).magnitude > 0f != moving) {
			moving = !moving;
			Console.WriteLine($"  {car.name} {(moving ? "drives on" : "halts")} at {i / 60f:F2} s");
		}
	}
}

GameObject ahead(GameObject car, string name, float dist) {
	var ob = new GameObject(name);
	ob.AddComponent<Collider>();
	ob.transform.position = car.transform.position + car.transform.forward * dist;
	return ob;
}

Console.WriteLine("a pedestrian npc steps in front of " + cars[0].name + " (1):");
// Delivers the contact as physics would, to each behaviour of the car that declares
// OnTriggerEnter.
cars[0].SendMessage("OnTriggerEnter", ahead(cars[0], "npc", 1f).GetComponent<Collider>());
watch(cars[0], 3f);
Console.WriteLine("a stopped Car stands in front of " + cars[1].name + " (2):");
cars[1].SendMessage("OnTriggerEnter", ahead(cars[1], "Car", 3f).GetComponent<Collider>());
watch(cars[1], 1.5f);

Console.WriteLine("p_Sakura walks in front of " + cars[2].name + " (3):");
sakura.transform.position = cars[2].transform.position + cars[2].transform.forward * 1.5f;
// The contact comes from LeftLeg, two levels below p_Sakura, not from the character's own object.
cars[2].SendMessage("OnTriggerEnter", sakura.FindDeep(sakura.gameObject, "LeftLeg").GetComponent<Collider>());
Console.WriteLine($"  hit in the LeftLeg: hp {sakura.hp}, pushed {sakura.rb.velocity}, dead {sakura.isDead}");

var car3 = cars[3].GetComponent<Car>();
string children(GameObject ob) => string.Join(", ", ob.transform.Cast<Transform>().Select(t => t.name));
for (int shot = 1; shot <= 4; shot++) {
	var pos = car3.transform.position;
	Console.WriteLine($"shot {shot} at {cars[3].name} (4): fire(forward, 8)");
	car3.fire(car3.transform.forward, 8);
	// The object made by Main.pointText lives 1 s and the shots are 1.5 s apart, so any text found
	// here came from this shot.
	var text = GameObject.Find("/PointText");
	Console.WriteLine($"  hp {Scene.field<float>(car3, "hp")}, point text {(text ? text.GetComponent<TextMesh>().text : "none")}, "
		+ $"velocity {car3.GetComponent<Rigidbody>().velocity}, under the car: {children(cars[3])}");
	Scene.run(1.5f);
	Console.WriteLine($"  1.5 s later it has moved {(car3.transform.position - pos).magnitude:F2}");
}

Console.WriteLine("blood:");
var blood = new GameObject("Blood");
blood.AddComponent<Blood>();
foreach (var t in new[] { 2f, 6f, 2f }) {
	Scene.run(t);
	Console.WriteLine($"  puddle 1 scale {blood.transform.localScale}");
}
var blood2 = new GameObject("Blood");
blood2.AddComponent<Blood>();
// One frame runs first so that Blood's Start has run before the contact arrives.
Engine.Step(1f / 60f);
blood2.SendMessage("OnTriggerEnter", ahead(blood2, "Broom", 0f).GetComponent<Collider>());
// Any Destroy with no delay that was queued during the contact takes effect at the end of this
// frame.
Engine.Step(1f / 60f);
Console.WriteLine($"  puddle 2 after a Broom: {(blood2 ? "still there" : "wiped")}");
var blood3 = new GameObject("Blood");
blood3.AddComponent<Blood>();
// Running 899 s and then 2 s more straddles 900 s, the age after which the tests expect a puddle
// to be gone.
Scene.run(899f);
Console.WriteLine($"  puddle 3 at 899 s: {(blood3 ? "still there" : "gone")}");
Scene.run(2f);
Console.WriteLine($"  puddle 3 at 901 s: {(blood3 ? "still there" : "gone")}");
