// The engine's part: lays out what Unity's scene file would hold, runs frames and reads what the
// inspector would show.
using System.Reflection;
using UnityEngine;
using Yandere;

public static class Scene {
	/// <summary>
	/// /Main and /CarAI with 16 junctions 30 apart on a 4 x 4 grid, numbered as a snake, as
	/// cross in Car.cs connects them.
	/// </summary>
	public static Main town(int cars) {
		var ob = new GameObject("Main");
		ob.AddComponent<AudioSource>();
		var main = ob.AddComponent<Main>();
		main.se34 = new AudioClip { name = "se34" };
		main.armBands = new Material[4];
		for (int i = 0; i < 4; i++) main.armBands[i] = new Material { name = "armBand" + i };
		main.env1.cars = cars;
		var ai = new GameObject("CarAI").AddComponent<CarAI>();
		ai.pt = new GameObject[16];
		for (int i = 0; i < 16; i++) {
			int row = i / 4, col = row % 2 == 0 ? i % 4 : 3 - i % 4;
			ai.pt[i] = new GameObject("pt" + i);
			ai.pt[i].transform.position = new Vector3(col * 30, 0, row * 30);
		}
		return main;
	}

	static GameObject child(GameObject parent, string name) {
		var ob = new GameObject(name);
		ob.transform.SetParent(parent.transform);
		return ob;
	}

	/// <summary>A player character with the bones, skin and UI parts that its model holds.</summary>
	public static Character player(string name, int clubNo, Vector3 pos) {
		var ob = new GameObject(name);
		ob.transform.position = pos;
		var chara = ob.AddComponent<Character>();
		chara.sex = 0;
		chara.model = 0;
		chara.clubNo = clubNo;
		chara.isArmBand = true;
		chara.hp = 100;
		chara.rb = ob.AddComponent<Rigidbody>();
		child(ob, "f02_h_noRag");
		var hips = child(ob, "Hips");
		child(hips, "LeftLeg").AddComponent<Collider>();
		var spine = child(hips, "Spine");
		child(child(spine, "Neck"), "Head");
		child(child(spine, "LeftArm"), "LeftHand");
		child(spine, "RightHand");
		child(ob, "f02_h_Merged").AddComponent<SkinnedMeshRenderer>();
		var ui = child(ob, "characterUI");
		foreach (var part in new[] { "FukidasiImage", "SmileImage", "NamidaImage", "WarnImage" })
			child(ui, part).AddComponent<SpriteRenderer>();
		foreach (var part in new[] { "FukidasiText", "StatusText", "StatusTextOutline" })
			child(ui, part).AddComponent<TextMesh>();
		child(ui, "HeartParticle").AddComponent<ParticleSystem>();
		return chara;
	}

	public static void run(float seconds) {
		int frames = (int)System.Math.Round(seconds * 60);
		for (int i = 0; i < frames; i++) Engine.Step(1f / 60f);
	}

	/// <summary>A private field, as the inspector shows it.</summary>
	public static T field<T>(object ob, string name) =>
		(T)ob.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ob);
}
