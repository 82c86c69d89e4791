/*
 * Checks what setupNPC2 caches on a character, and how a blood puddle grows and is removed, by
 * driving frames by hand. Each test builds its scene with Scene and then steps once so every Start
 * runs, since Main.Start is what gives each Character its no. It then asserts on fields, or on
 * whether the object still tests true. The constructor empties Engine's shared scene, and xUnit
 * makes a new instance for each test.
 */
using UnityEngine;
using Xunit;
using Yandere;

public class CharacterTests {
	public CharacterTests() => Engine.Clear();

	[Fact]
	public void SetupNPC2CachesBonesUiAndArmBand() {
		var main = Scene.town(0);
		var chara = Scene.player("p_Sakura", 100, Vector3.zero);
		Engine.Step(1f / 60f);
		// Main.chcc is indexed by no, so this checks the numbering that the call below is given.
		Assert.Same(chara, Main.chcc[chara.no]);
		chara.setupNPC2(chara.no, true);
		Assert.Equal("Head", chara.playerHead.name);
		Assert.Equal("Spine", chara.playerTorso.name);
		Assert.Equal("Hips", chara.playerHipmaster.name);
		Assert.Equal("Neck", chara.playerNeck.name);
		Assert.Equal("LeftHand", chara.playerLeftHand.name);
		Assert.Equal("RightHand", chara.playerRightHand.name);
		Assert.Equal("f02_h_noRag", chara.mecanim.name);
		Assert.Same(chara.FindDeep(chara.gameObject, "f02_h_Merged").GetComponent<SkinnedMeshRenderer>(), chara.skinRender);
		Assert.Equal("characterUI", chara.Baloon.name);
		Assert.Equal("FukidasiImage", chara.FukidasiImage.name);
		Assert.Equal("StatusTextOutline", chara.StatusTextOutline.name);
		Assert.Equal("LeftArm", chara.armBand.transform.parent.name);
		// This test expects club 100 to pick armBands[2]; the next test expects club 110 to pick
		// index 1 and club 5 to pick index 0.
		Assert.Same(main.armBands[2], chara.armBand.sharedMaterial);
	}

	[Fact]
	public void SetupNPC2ReadsTheTargetNotTheCaller() {
		Scene.town(0);
		var caller = Scene.player("p_Sakura", 100, Vector3.zero);
		var other = Scene.player("p_Naoko", 100, Vector3.zero);
		Engine.Step(1f / 60f);
		caller.type = 50;
		// The caller passes another character's no, and every expectation that follows is about
		// that other character.
		other.mecanim = other.FindDeep(other.gameObject, "f02_h_noRag");
		var animator = other.mecanim.AddComponent<Animator>();
		caller.setupNPC2(other.no, true);
		Assert.Same(animator, other.anim);
		Assert.Equal("Hips", other.playerHipmaster.name);
		Assert.Same(other.FindDeep(other.Baloon, "FukidasiImage"), other.Fukidasi);
	}

	[Fact]
	public void ArmBandMaterialFollowsTheClub() {
		var main = Scene.town(0);
		var a = Scene.player("p_Sakura", 110, Vector3.zero);
		var b = Scene.player("p_Naoko", 5, Vector3.zero);
		Engine.Step(1f / 60f);
		a.setupNPC2(a.no, true);
		b.setupNPC2(b.no, true);
		Assert.Same(main.armBands[1], a.armBand.sharedMaterial);
		Assert.Same(main.armBands[0], b.armBand.sharedMaterial);
	}

	[Fact]
	public void NothingAtLod3AndNoUiForType54() {
		Scene.town(0);
		var far = Scene.player("p_Sakura", 100, Vector3.zero);
		var zombie = Scene.player("p_Naoko", 100, Vector3.zero);
		Engine.Step(1f / 60f);
		far.useLOD = 3;
		zombie.type = 54;
		far.setupNPC2(far.no, true);
		zombie.setupNPC2(zombie.no, true);
		Assert.Null(far.playerHead);
		Assert.Null(far.Baloon);
		Assert.Null(zombie.Baloon);
		Assert.Null(zombie.armBand);
	}

	[Fact]
	public void BloodSpreadsOnlyAtFirstAndIsGoneAfter900s() {
		var blood = new GameObject("Blood");
		blood.AddComponent<Blood>();
		Engine.Step(1f / 60f);
		var start = blood.transform.localScale;
		Scene.run(2f);
		Assert.True(blood.transform.localScale.x > start.x);
		Scene.run(6f);
		var spread = blood.transform.localScale;
		Scene.run(2f);
		Assert.Equal(spread, blood.transform.localScale);
		// The first step plus the runs of 2, 6 and 2 s make 10 s and one frame, so 885 one-second
		// steps reach about 895 s and 10 more reach about 905 s.
		for (int i = 0; i < 885; i++) Engine.Step(1f);
		Assert.True(blood);
		for (int i = 0; i < 10; i++) Engine.Step(1f);
		Assert.False(blood);
	}

	[Fact]
	public void BloodIsWipedByABroomOnly() {
		var blood = new GameObject("Blood");
		blood.AddComponent<Blood>();
		foreach (var name in new[] { "Chair", "Broom" }) {
			blood.SendMessage("OnTriggerEnter", new GameObject(name).AddComponent<Collider>());
			Engine.Step(1f / 60f);
			// Each step lets a queued Destroy fall due; the puddle should outlast the Chair but
			// not the Broom.
			Assert.Equal(name == "Chair", (bool)blood);
		}
	}
}
