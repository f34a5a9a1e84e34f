// Stand-in for the game's Resources folders (Unity's Resources.Load): part prefabs made from 002_Assets/src/Resources/partsData.txt,
// the machine rig, the racing machine "Player3", bullets, bombs and UI rows; sounds, textures, effects and other art are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Prefabs {
	static readonly Dictionary<string, UnityEngine.Object> _cache = new Dictionary<string, UnityEngine.Object>();
	static Dictionary<string, string[]> _rows;

	// Resources.Load: a cached template (made again once a Reset destroyed it); null for a part the data file does not list
	public static UnityEngine.Object Load(string path, Type type) {
		UnityEngine.Object o;
		if (_cache.TryGetValue(path, out o) && o != null) return o;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (path.StartsWith("sound/") || typeof(AudioClip).IsAssignableFrom(type)) o = new AudioClip();
		else if (typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(1, 1);
		else o = Build(path, name);
		if (o == null) return null;
		o.name = name;
		return _cache[path] = o;
	}

	static GameObject Build(string path, string name) {
		if (path == "Player3") return RacingMachine();
		if (path.StartsWith("models/parts/")) return Part(path, name);
		if (path.StartsWith("UI/")) return UiRow(name);
		if (path.StartsWith("models/bullets/bullet")) return Bullet(name);
		if (path.StartsWith("models/bullets/") && name != "blade01_bomb" && name != "bombEffect") return Bomb(name);
		GameObject go = Template(name);	// an effect or missing art: blank, gone after 2 s as its particles were
		go.AddComponent<placeholderEffect>();
		if (name == "bombEffect") go.AddComponent<bombSystem>();
		return go;
	}

	static GameObject Template(string name) { return Wiring.Obj(name, null, false); }

	// ---- part prefabs ----

	// the data file's rows by path; it ships beside the game code and is copied next to the host
	static Dictionary<string, string[]> Rows() {
		if (_rows != null) return _rows;
		string file = Path.Combine(AppContext.BaseDirectory, "partsData.txt");
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); !File.Exists(file) && d != null; d = d.Parent)
			file = Path.Combine(d.FullName, "002_Assets", "src", "Resources", "partsData.txt");
		_rows = new Dictionary<string, string[]>();
		foreach (string line in File.ReadAllLines(file))
			if (line.Length > 0 && line[0] != '#') { string[] f = line.Split('\t'); _rows[f[0]] = f; }
		return _rows;
	}

	static GameObject Part(string path, string name) {
		string[] row;
		if (!Rows().TryGetValue(path, out row)) return null;
		bool main = path.StartsWith("models/parts/main/");
		GameObject go = Template(name);
		partsData pd = go.AddComponent<partsData>();
		pd._partName = name;
		string conn = "";
		for (int i = 1; i < row.Length; i++) {
			string key = row[i].Substring(0, row[i].IndexOf('=')), val = row[i].Substring(key.Length + 1);
			if (key == "conn") conn = val;
			else if (key == "trail") pd._trail = Wiring.Obj("trail", go.transform, false);
			else {
				int dot = key.IndexOf('.');
				Type t = dot < 0 ? typeof(partsData) : typeof(partsData).Assembly.GetType(key.Substring(0, dot));
				Component c = go.GetComponent(t) ?? go.AddComponent(t);
				FieldInfo f = t.GetField(key.Substring(dot + 1));
				f.SetValue(c, f.FieldType == typeof(bool) ? (object)(val == "1") : Convert.ChangeType(val, f.FieldType, CultureInfo.InvariantCulture));
			}
		}
		Wiring.Obj("mesh", go.transform);
		pd._hitCol = Wiring.Make<BoxCollider>("hitCol", go.transform).gameObject;	// a direct child: the designer picks a part by its collider's parent
		pd._hitCol.layer = 23;
		pd._hitCol.GetComponent<BoxCollider>().isTrigger = true;
		pd._hitCol.AddComponent<partsHitCheck>();
		pd._outlines = new GameObject[] { Wiring.Obj("outline", go.transform, false) };
		pd._connectors = new Transform[conn.Length];
		for (int i = 0; i < conn.Length; i++) pd._connectors[i] = Connector("C" + (i + 1), go.transform, conn[i] == 'S', main);
		if (pd._isEmitter || pd._includeFirePoint) pd._miscObj = Wiring.Obj("firePoint", go.transform);
		if (pd._isEmitter) Wiring.Get<moveMouse>(pd._miscObj)._obj = go;
		partsAnimControl pac = go.GetComponent<partsAnimControl>();
		if (pac != null) pac._animator = Wiring.Get<Animator>(go);
		if (pd._isUsableAst) {
			assistSystem ast = Wiring.Get<assistSystem>(go);
			ast._anim = Wiring.Get<Animator>(go);
			ast._chargeEffects = Wiring.Obj("_chargeEffects", go.transform, false);
			ast._laserEffects = Wiring.Obj("_laserEffects", go.transform, false);
			ast._laserMask = 1 | 1 << 8;	// the machines: CPUs on the prefab's Default layer, the player's on 8
			Wiring.Fill(ast);
		}
		return go;
	}

	// a connector: takes one part; its guide marker (the collider on layer 22 the designer's ray hits) is kept when parts are cleared
	static Transform Connector(string name, Transform parent, bool small, bool machine) {
		guideMarkerManager g = Wiring.Make<guideMarkerManager>(name, parent);
		g._isSmall = small;
		g._isMachine = machine;
		g._markerEnable = true;
		g._guideMarker = Wiring.Make<BoxCollider>("partsConnectGuide", g.transform, false).gameObject;
		g._guideMarker.layer = 22;
		return g.transform;
	}

	// ---- the machine ----

	// The machine as every scene and Player3 hold it: "Player3" (machineStatus, machineBuildingData, buildMachine, a disabled autoCruise
	// and movingPlayer) > allUnits > model > the 38 base connectors (left leg 10, right leg 10, left arm 4, right arm 4, body 10), neck,
	// breast cover, connector marks and the weapons wepL and wepR. Under parent, or a new root (activated by Wiring.Activate).
	public static buildMachine MachineRig(Transform parent) { return Rig(Wiring.Make<machineStatus>("Player3", parent).gameObject); }

	static buildMachine Rig(GameObject go) {
		machineStatus st = Wiring.Get<machineStatus>(go);
		st._astRemaining = new int[3];	// assist keys 1..3 (the prefab's length; the initialiser says 2)
		st._astRemainingSub = new int[3];
		Wiring.Get<machineBuildingData>(go);
		buildMachine bm = Wiring.Get<buildMachine>(go);
		bm._status = st;
		bm._autoCruise = Wiring.Get<autoCruise>(go);
		bm._autoCruise.enabled = false;
		bm._autoCruise._movingPlayer = Wiring.Get<movingPlayer>(go);
		bm._autoCruise._movingPlayer.enabled = false;
		Transform model = Wiring.Obj("model", Wiring.Obj("allUnits", go.transform).transform).transform;
		Wiring.Obj("body", model);
		bm._leftLegConnector = Connectors("legL", 10, model, -1);
		bm._rightLegConnector = Connectors("legR", 10, model, -1);
		bm._leftArmConnector = Connectors("armL", 4, model, -1);
		bm._rightArmConnector = Connectors("armR", 4, model, -1);
		bm._bodyConnector = Connectors("body", 10, model, 3);	// body 3..6 take small parts (systems)
		bm._neck = Wiring.Obj("neck", model);
		bm._breastCover = Wiring.Obj("breastCover", model);
		bm._connectorObj = Wiring.Make<MeshRenderer>("connectorMarks", model);
		bm._buildWepL = WeaponRig("wepL", model, true);
		bm._buildWepR = WeaponRig("wepR", model, false);
		bm._buildWepL._wepSys._machineStatus = bm._buildWepR._wepSys._machineStatus = st;
		bm._buildWepL._awc._machineStatus = bm._buildWepR._awc._machineStatus = st;
		return bm;
	}

	static GameObject[] Connectors(string name, int n, Transform parent, int firstSmall) {
		GameObject[] a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Connector(name + i, parent, i >= firstSmall && i < firstSmall + 4 && firstSmall >= 0, true).gameObject;
		return a;
	}

	// a weapon: weaponSystem, a disabled autoWeaponControl and buildWeapon; its first child "root" carries the 4 connectors C1..C4
	// (the designer reads _wepObj.GetChild(0).GetChild(0)); C1 and C2 sit under the covers
	public static buildWeapon WeaponRig(string name, Transform parent, bool isLeft) {
		weaponSystem ws = Wiring.Make<weaponSystem>(name, parent);
		ws._isLeft = isLeft;
		buildWeapon bw = Wiring.Get<buildWeapon>(ws.gameObject);
		bw._wepSys = ws;
		bw._awc = Wiring.Get<autoWeaponControl>(ws.gameObject);
		bw._awc.enabled = false;
		bw._awc._weaponSystem = ws;
		partsData root = Wiring.Make<partsData>("root", ws.transform);
		root._outlines = new GameObject[0];
		root._connectors = new Transform[4];
		for (int i = 0; i < 4; i++) root._connectors[i] = Connector("C" + (i + 1), root.transform, false, false);
		bw._rootObj = root.gameObject;
		bw._covBase = new GameObject[] { root._connectors[0].gameObject, root._connectors[1].gameObject };
		bw._cover = Wiring.Objs("cover", 2, ws.transform);
		bw._connectorObj = new MeshRenderer[3];
		for (int i = 0; i < 3; i++) bw._connectorObj[i] = Wiring.Make<MeshRenderer>("connectorMark" + i, ws.transform);
		return bw;
	}

	// the racing machine: the rig plus the race components, wired to each other as the prefab was
	static GameObject RacingMachine() {
		GameObject go = Template("Player3");
		go.tag = "Player";
		buildMachine bm = Rig(go);
		Transform units = go.transform.Find("allUnits"), model = units.Find("model");
		units.localPosition = Vector3.up * 1.5f;	// the model rides above the root, which keeps to the ground
		go.AddComponent<Rigidbody>();
		BoxCollider body = go.AddComponent<BoxCollider>();	// the machine's body
		body.center = units.localPosition;
		body.size = new Vector3(6f, 3f, 10f);
		go.AddComponent<PhotonView>();
		go.AddComponent<PhotonTransformView>();
		go.AddComponent<PhotonAnimatorView>();
		foreach (Type t in new[] { typeof(machineInitialize), typeof(statusManagement), typeof(lockonSystem), typeof(aiMaster), typeof(attitudeControl),
			typeof(photonSender), typeof(chkPointReceiver), typeof(battleSoundsController), typeof(particleRateControler) })
			go.AddComponent(t);
		go.GetComponent<aiMaster>().enabled = false;
		go.GetComponent<statusManagement>()._isMine = false;	// the prefab's value; machineInitialize sets it on the own machine
		go.GetComponent<PhotonView>().ObservedComponents.AddRange(new Component[] { go.GetComponent<PhotonTransformView>(), go.GetComponent<photonSender>() });
		Wiring.Obj("lockTarget", go.transform).transform.localPosition = body.center;
		GameObject bonus = Wiring.Make<BoxCollider>("bonusCollider", go.transform).gameObject;	// the part that triggers course bonus pads
		bonus.layer = 20;
		myAnimControl anim = Wiring.Get<myAnimControl>(model.gameObject);
		anim.myAnim = Wiring.Get<Animator>(model.gameObject);
		anim._playerModelInner = model.gameObject;
		Transform effects = Wiring.Obj("effects", units).transform;
		distortionControler dc = Wiring.Get<distortionControler>(effects.gameObject);
		dc._orEffects = Wiring.Objs("_orEffects", 2, effects, false);
		Wiring.Make<breakExplosion>("breakExplosion", units);
		machineInitialize mi = go.GetComponent<machineInitialize>();
		mi._effects = Wiring.Objs("_effects", 9, effects, false);
		mi._subLights = Wiring.Objs("_subLights", 2, go.transform, false);
		mi._minimapPlayer = Wiring.Obj("_minimapPlayer", go.transform, false);
		mi._minimapOthers = Wiring.Obj("_minimapOthers", go.transform, false);
		mi._audioListener = Wiring.Make<AudioListener>("_audioListener", go.transform, false).gameObject;
		mi._rsExplosion = Wiring.Make<MeshExploder>("_rsExplosion", model);
		mi._camera = Wiring.Obj("_camera", go.transform, false);
		cameraActionControl cam = Wiring.Get<cameraActionControl>(mi._camera);
		cam.mainCam = Wiring.Make<Camera>("mainCam", mi._camera.transform);
		cam.mainCam.gameObject.tag = "MainCamera";
		cam.breakCamera = Wiring.Make<Camera>("breakCamera", mi._camera.transform, false).gameObject;
		cam.breakCamera.tag = "MainCamera";
		cam._isMain = true;
		cam._localPositions = new Vector3[4];
		cam._localRots = new Vector3[4];
		cam._camNearClippings = new float[] { 0.3f, 0.3f, 0.3f, 0.3f };
		particleRateControler prc = go.GetComponent<particleRateControler>();
		prc._rates = new float[8];
		attitudeControl att = go.GetComponent<attitudeControl>();
		att.myTransform = go.transform;
		att.mask = 1 << 10;	// the ground layer
		att._playerInnerObj = model.gameObject;
		movingPlayer mp = go.GetComponent<movingPlayer>();
		mp._playerModelBase = bm._autoCruise._playerModelBase = units.gameObject;
		mp._playerModelInner = model.gameObject;
		bm._autoCruise._rayStart = Wiring.Obj("_rayStart", go.transform);
		anim._audioListener = mi._audioListener;
		// references between the machine's own components (L/R by the weapon they sit on)
		foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Type t = f.FieldType;
				if (f.GetValue(mb) as UnityEngine.Object != null || !typeof(Component).IsAssignableFrom(t)) continue;
				if (!t.Assembly.GetName().Name.StartsWith("Assembly-CSharp") && Array.IndexOf(_rootTypes, t) < 0) continue;
				Component[] all = go.GetComponentsInChildren(t, true);
				char side = f.Name[f.Name.Length - 1];
				foreach (Component c in all)
					if (all.Length == 1 || (side == 'L' || side == 'R') && WeaponOf(c)?._isLeft == (side == 'L')) { f.SetValue(mb, c); break; }
			}
		foreach (Component c in new Component[] { mi, go.GetComponent<statusManagement>(), go.GetComponent<photonSender>(), go.GetComponent<battleSoundsController>(),
			prc, dc, units.GetComponentInChildren<breakExplosion>(true), anim, att, cam, mp })
			Wiring.Fill(c, c == cam ? 4 : 8);
		return go;
	}

	static readonly Type[] _rootTypes = { typeof(Rigidbody), typeof(PhotonView), typeof(PhotonTransformView), typeof(PhotonAnimatorView) };

	static weaponSystem WeaponOf(Component c) {
		for (Transform p = c.transform; p != null; p = p.parent) { weaponSystem w = p.GetComponent<weaponSystem>(); if (w != null) return w; }
		return null;
	}

	// ---- bullets, bombs, UI rows ----

	static GameObject Bullet(string name) {
		GameObject go = Template(name);
		bulletSystem bs = go.AddComponent<bulletSystem>();
		bs._myRigid = go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>();
		bs._bombEffectObj = Resources.Load("models/bullets/bombEffect");
		bs._trail = Wiring.Make<TrailRenderer>("trail", go.transform);
		return go;
	}

	static GameObject Bomb(string name) {
		GameObject go = Template(name);
		nonHitBombSystem nb = go.AddComponent<nonHitBombSystem>();
		nb._myRigid = go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().isTrigger = true;
		nb._fireLight = Wiring.Make<Light>("fireLight", go.transform);
		nb._mainBomb = Wiring.Obj("mainBomb", go.transform, false);
		nb._radius = 40f;
		return go;
	}

	static GameObject UiRow(string name) {
		GameObject go = Template(name);
		go.AddComponent<UISprite>();
		go.AddComponent<UIButton>();
		MonoBehaviour row = name == "omBar" ? go.AddComponent<roomInfomation>() : name == "sumbnailSvld" ? (MonoBehaviour)go.AddComponent<svldSumbBtn>() : go.AddComponent<partsSelectBtn>();
		Wiring.Fill(row);
		Wiring.Buttons(row);
		return go;
	}
}

// a blank effect: ends after 2 s, as its particles did
public class placeholderEffect : MonoBehaviour {
	void Start() { Destroy(gameObject, 2f); }
}
