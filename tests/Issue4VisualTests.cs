/*
 * Exercises visual, camera, motor and matrix helpers by building each object in code, stepping
 * frames and reading transforms, meshes, materials and debug lines. The expected numbers assume
 * 0.02 s per frame, so a distance or angle is a speed × 0.02 × the frame count. MainCamera tags
 * its camera so that components looking up the main camera find it. One test also spawns
 * Player.dll to check that an AnimationController wired by name runs without exceptions.
 */
using UnityEngine;
using Xunit;

public class Issue4VisualTests : World
{
	static T On<T>(GameObject go) where T : Component => go.AddComponent<T>();
	static Camera MainCamera(Vector3 at)
	{
		var cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		cam.transform.position = at;
		return cam;
	}

	[Fact]
	public void UVsScrollPivotSwingsAndFrameRates()
	{
		Renderer r = On<TranslateUVs>(GameObject.CreatePrimitive(PrimitiveType.Plane)).renderer;
		var pivot = On<PivotRotation>(new GameObject("Pivot"));
		var fps = new GameObject("Fps");
		GUIText text = On<GUIText>(fps);
		On<FPSCounter>(fps).updateInterval = 0.5f;
		On<TargetFrameRate>(fps);
		// 50 frames make one second: the UV offset reaches 1, the counter reads 50 FPS, and
		// TargetFrameRate sets 30.
		Frames(50);
		Assert.Equal(1, r.material.mainTextureOffset.x, 3);
		Assert.Equal("50.00 FPS", text.text);
		Assert.Equal(30, Application.targetFrameRate);
		// The pivot's z angle must drop by 6 degrees over the next 10 frames.
		float swing = pivot.transform.eulerAngles.z;
		Frames(10);
		Assert.Equal(swing - 6, pivot.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void TrailKeepsPointsOnTurnsOutlivesEmitAndDestroysItself()
	{
		var trail = On<TimedTrailRenderer>(new GameObject("Comet"));
		trail.maxRebuildTime = 0; trail.emitTime = 0.2f; trail.autoDestruct = true;
		Mesh mesh = GameObject.Find("Trail").GetComponent<MeshFilter>().mesh;
		// Ten straight steps leave two points, which is four vertices; turning forward adds one
		// point, which is six.
		for (int i = 0; i < 10; i++) { trail.transform.position += Vector3.right; Frames(1); }
		Assert.Equal(4, mesh.vertices.Length);
		for (int i = 0; i < 5; i++) { trail.transform.position += Vector3.forward; Frames(1); }
		Assert.Equal(6, mesh.vertices.Length);
		trail.emit = false;
		Frames(30);
		// A destroyed Unity object tests false, so these checks show the trail outliving emit at
		// 30 frames and destroying itself by 80.
		Assert.True(trail);
		Frames(50);
		Assert.False(trail);
	}

	[Fact]
	public void PlaneHidesBacksideAndMessagesToggleColourAndLabel()
	{
		// From (0,5,-5) the camera sees the front of the plane; moving it to y -5 shows the back,
		// and the renderer must turn off.
		Camera cam = MainCamera(new Vector3(0, 5, -5));
		var plane = new GameObject("Plane");
		Renderer r = On<MeshRenderer>(plane);
		On<HidePlaneBackside>(plane);
		On<SetColorOnMessage>(plane);
		var labelPrefab = new GameObject("Label");
		On<GUIText>(labelPrefab);
		On<GUITextColor>(labelPrefab);
		var labelled = On<SetLabelOnMessage>(plane);
		labelled.prefabLabel = labelPrefab;
		labelled.maxDistance = 20;
		var door = new GameObject("Door");
		On<ToggleObject>(new GameObject("Switch")).gameObjectName = "Door";
		var pad = new GameObject("Pad");
		On<SphereCollider>(pad).isTrigger = true;
		var send = On<TriggerSendMessage>(pad);
		send.gameObject = GameObject.Find("Switch"); send.onEnterMessage = send.onExitMessage = "Toggle";
		Frames(1);
		Assert.True(r.enabled);
		cam.transform.position = new Vector3(0, -5, -5);
		Frames(1);
		Assert.False(r.enabled);

		// SetColor paints the plane and, once a label exists, tints that label without touching
		// the prefab. The label is centred at x 0.5 for the centred plane.
		plane.SendMessage("SetColor", Color.red);
		plane.SendMessage("SetLabel", "Hero");
		Frames(1);
		GUIText label = GameObject.Find("Label(Clone)").guiText;
		Assert.Equal(Color.red, r.material.color);
		Assert.Equal("Hero", label.text);
		Assert.Equal(0.5f, label.transform.position.x, 3);
		plane.SendMessage("SetColor", Color.green);
		Assert.Equal(Color.green, label.color);
		Assert.NotEqual(Color.green, labelPrefab.guiText.color);
		// Beyond maxDistance 20 the label hides, and disabling SetLabelOnMessage destroys it.
		cam.transform.position = new Vector3(0, -5, -50);
		Frames(1);
		Assert.False(label.enabled);
		labelled.enabled = false;
		Frames(1);
		Assert.False(label);

		// The walker entering the trigger pad sends Toggle to Switch, which hides Door by name;
		// leaving sends Toggle again and shows Door.
		On<SphereCollider>(new GameObject("Walker"));
		Frames(1);
		Assert.False(door.activeSelf);
		GameObject.Find("Walker").transform.position = Vector3.one * 10;
		Frames(1);
		Assert.True(door.activeSelf);
	}

	[Fact]
	public void PlacementAlignsFillsScreenAndBackgroundsStretch()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		// An orthographic size of half the screen height makes one world unit one pixel. The
		// 100×50 cube aligned right and top therefore centres at half the screen minus half its
		// size on each axis. The full-screen plane's x scale becomes the screen width, and the
		// background keeps x 2000 while its height stretches to the screen height plus 8.
		cam.orthographic = true; cam.orthographicSize = Screen.height / 2;
		var place = On<AbstractScreenPlacement>(GameObject.CreatePrimitive(PrimitiveType.Cube));
		place.transform.localScale = new Vector3(100, 50, 1);
		place.horizontalAlignment = AbstractScreenPlacement.HorizontalAlignment.RIGHT;
		place.verticalAlignment = AbstractScreenPlacement.VerticalAlignment.TOP;
		var back = On<AbstractScreenPlacement>(GameObject.CreatePrimitive(PrimitiveType.Plane));
		back.transform.localScale = new Vector3(10, 10, 1);
		back.FullScreen = true;
		var bg = new GameObject("Bg");
		bg.transform.localScale = new Vector3(2000, 10, 1);
		On<BackgroundResize>(bg).resizeKind = BackgroundResize.RESIZE_KIND.STRECH_FROM_CENTER;
		Frames(1);
		Assert.Equal(new Vector3(Screen.width / 2 - 50, Screen.height / 2 - 25, 0), place.transform.position);
		Assert.Equal(Screen.width, back.transform.localScale.x, 2);
		Assert.Equal(new Vector3(2000, Screen.height + 8, 1), bg.transform.localScale);
	}

	[Fact]
	public void DeathSwapsRagdollAndMaterialsAndAnimationEventsRelay()
	{
		var hero = new GameObject("Hero");
		On<Rigidbody>(hero).velocity = Vector3.up;
		var arm = new GameObject("Arm").transform;
		arm.parent = hero.transform;
		arm.localPosition = new Vector3(1, 2, 3);
		var ragdoll = new GameObject("Ragdoll");
		var bone = new GameObject("Arm");
		On<Rigidbody>(bone);
		bone.transform.parent = ragdoll.transform;
		On<RagdollInstantiator>(hero).deadReplacement = ragdoll;
		var model = new GameObject("Model");
		model.transform.parent = hero.transform;
		var pass = On<Pass>(new GameObject("Skill"));
		On<SkillController>(hero).skills = new[] { On<Skill>(pass.gameObject) };
		On<AnimEvents>(model);
		var skin = On<SkinnedMeshRenderer>(model);
		var effects = On<AditionalEffects>(model);
		effects.deathMaterial = new Material();
		effects.deathSprite = new GameObject("Skull").transform;
		var relay = On<AnimationEvent2>(model);
		relay.objectToActivate = new GameObject("Flash");
		relay.objetctToFinish = new GameObject("Glow");
		var anim = On<Animation>(new GameObject("Door"));
		var objects = On<AnimationEventObjects>(model);
		objects.objectToActivate = new[] { anim };
		objects.nomeDaAnimacao = new[] { "Open" };
		var thrower = On<AnimationController>(new GameObject("Thrower"));
		thrower.character = anim.transform;
		hero.transform.position = new Vector3(5, 0, 0);
		Frames(1);
		// Read before Death so the test can check that Respawn restores it.
		Material standard = skin.material;
		// The SkillPass1 message sent to the model must reach the Pass component on the skill,
		// counting one pass.
		model.SendMessage("SkillPass1", 0);
		Assert.Equal(1, pass.passes);
		relay.objectToActivate.SetActive(false);
		model.SendMessage("OnActivate");
		model.SendMessage("OnFinish");
		model.SendMessage("OnPlayAnimation");
		Assert.True(relay.objectToActivate.activeSelf && !relay.objetctToFinish.activeSelf);
		Assert.True(anim.IsPlaying("Open"));

		model.SendMessage("Death");
		Assert.Equal(effects.deathMaterial, skin.material);
		Assert.True(effects.deathSprite.gameObject.activeSelf);
		model.SendMessage("Respawn");
		Assert.Equal(standard, skin.material);

		// The ragdoll arm is expected at the hero's arm moved by one fixed step of the hero's
		// upward velocity, and it must keep that velocity.
		Vector3 armAt = arm.position + Vector3.up * Time.fixedDeltaTime;
		hero.SendMessage("Die");
		Frames(1);
		Assert.False(hero);
		Transform deadArm = GameObject.Find("Ragdoll(Clone)").transform.Find("Arm");
		Assert.Equal(0, Vector3.Distance(armAt, deadArm.position), 3);
		Assert.Equal(Vector3.up, deadArm.rigidbody.velocity);
		// Fire1 throws, then the queued Idle follows; Player sets a Transform field to a child of that name.
		Input.SetKey("Fire1", true);
		Frames(1);
		Assert.True(anim.IsPlaying("Throw"));
		Frames(60);
		Assert.True(anim.IsPlaying("Idle"));
		// The spawned player builds an AnimationController with a Body child as character and runs
		// it for one second; it must exit with code 0 and print no Exception.
		var p = Spawn("Player.dll", "AnimationController/Body=Animation", "--set", "AnimationController.character=Body", "--seconds", "1");
		p.WaitForExit();
		Assert.True(p.ExitCode == 0 && !PeerSaid("Exception"));
	}

	[Fact]
	public void CamerasAimClampAndPullInFrontOfWalls()
	{
		var player = new GameObject("Player") { tag = "Player", layer = LayerMask.NameToLayer("BlueSide") };
		var shooter = On<ShooterGameCamera>(new GameObject("Rig"));
		shooter.transform.position = new Vector3(0, 0, -4);
		shooter.aimTarget = new GameObject("Aim").transform;
		var ghost = On<GhostCameraController>(new GameObject("Ghost"));
		// Holding Mouse Y at -1 for 100 frames drives both cameras to their limits: the shooter to
		// maxVerticalAngle and the ghost to minimumY.
		Input.SetAxis("Mouse Y", -1);
		Frames(100);
		Assert.Equal(shooter.maxVerticalAngle, shooter.transform.eulerAngles.x, 2);
		Assert.Equal(ghost.minimumY, -Mathf.DeltaAngle(0, ghost.transform.eulerAngles.x), 2);
		// A wall placed at the rig's position must pull the camera to within 3.6 of the player.
		var wall = On<SphereCollider>(new GameObject("Wall"));
		wall.transform.position = shooter.transform.position;
		Frames(100);
		Assert.True(Vector3.Distance(shooter.transform.position, player.transform.position) < 3.6f);
	}

	[Fact]
	public void MotorTurnsTowardInputAndWalksSlower()
	{
		var hero = new GameObject("Hero");
		var motor = On<NormalCharacterMotor>(hero);
		On<PlatformCharacterController>(hero);
		Input.SetAxis("Horizontal", 1);
		Frames(2);
		// After two frames the heading is expected to be one 0.02 s step of maxRotationSpeed.
		// After 50 more it faces 90 degrees, so 10 frames then cover 10 × 0.02 × maxForwardSpeed
		// along x, and Left Shift cuts that to a quarter.
		Assert.Equal(0.02f * motor.maxRotationSpeed, hero.transform.eulerAngles.y, 1);
		Frames(50);
		Assert.Equal(90, hero.transform.eulerAngles.y, 1);
		float x = hero.transform.position.x;
		Frames(10);
		Assert.Equal(10 * 0.02f * motor.maxForwardSpeed, hero.transform.position.x - x, 2);
		Input.SetKey(KeyCode.LeftShift, true);
		Frames(1);
		x = hero.transform.position.x;
		Frames(10);
		Assert.Equal(10 * 0.02f * motor.maxForwardSpeed * 0.25f, hero.transform.position.x - x, 2);
	}

	[Fact]
	public void MatricesMoveTransformsAndAreasDrawLines()
	{
		// Position (1,1,1) plus the translation (0,1,0) gives (1,2,1), and the rotation and scale
		// carry through unchanged.
		Matrix4x4 m = Matrix4x4.TRS(Vector3.one, Quaternion.Euler(0, 90, 0), new Vector3(2, 2, 2));
		Util.TranslateMatrix(ref m, new Vector3(0, 1, 0));
		var t = new GameObject("T").transform;
		Util.TransformFromMatrix(m, t);
		Assert.Equal(new Vector3(1, 2, 1), t.position);
		Assert.Equal(90, t.eulerAngles.y, 2);
		Assert.Equal(new Vector3(2, 2, 2), t.localScale);
		Debug.lines.Clear();
		// A cube has 12 edges, so 12 lines are drawn, one of them touching the corner (20,10,10).
		new DrawArea(new Vector3(10, 0, 0), new Vector3(20, 10, 10)).DrawCube(Vector3.zero, Vector3.right, Vector3.up, Vector3.forward, Color.red);
		Assert.Equal(12, Debug.lines.Count);
		Assert.Contains(Debug.lines, l => l.start == new Vector3(20, 10, 10) || l.end == new Vector3(20, 10, 10));
	}
}

/// <summary>
/// Counts the SkillPass1 messages it receives, so the death test can see the animation event reach
/// the skill.
/// </summary>
class Pass : MonoBehaviour { public int passes; void SkillPass1() { passes++; } }
