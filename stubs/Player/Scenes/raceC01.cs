// Scenes "raceC01".."raceC06": the race (racingSystem, racingUI, racingTutorial), the course as a loop of flat ground round the
// centre (checkpoints chk01..chkNN in driving order, the cruise targets, start grid, energy pad, podium, the out-of-field below the
// ground) and the rays (the ground, and the machines on the ray's layers). raceContacts delivers the contacts (by position, each frame).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	public static void raceC01() { Race(1); }
	public static void raceC02() { Race(2); }
	public static void raceC03() { Race(3); }
	public static void raceC04() { Race(4); }
	public static void raceC05() { Race(5); }
	public static void raceC06() { Race(6); }
	public static void raceC01xxx() { Race(1); }	// the special quick race on course 1 (singleData)

	const int CruiseTargets = 90;
	const float TrackRadius = 1432f;	// 90 cruise targets 100 apart

	// a point of the loop at angle a (radians, driving direction = growing a) and lateral offset (+ outside)
	static Vector3 OnTrack(float a, float side = 0f) { return new Vector3(Mathf.Cos(a), 0f, Mathf.Sin(a)) * (TrackRadius + side); }
	static Quaternion Along(float a) { return Quaternion.LookRotation(new Vector3(-Mathf.Sin(a), 0f, Mathf.Cos(a))); }

	static void Race(int course) {
		if (commonVariables._loadSceneName != "raceC0" + course && commonVariables._loadSceneName != "raceC01xxx") {	// loaded directly: the debug start
			Wiring.Make<testScene>("testScene");
			commonVariables._currentCourseNumber = course;
			if (commonVariables._currentRacingPlayerNumbers == 0) commonVariables._currentRacingPlayerNumbers = 1;
		}
		int chks = int.Parse(singleData._courseData[course, 1]);

		// the course: ground (layer 10) answering the downward rays, checkpoints, cruise targets, pad, lap scenery
		Transform world = Wiring.Obj("course").transform;
		BoxCollider ground = Wiring.Make<BoxCollider>("ground", world);
		ground.gameObject.layer = 10;
		ground.size = new Vector3(5000f, 0f, 5000f);
		BoxCollider outOfField = Wiring.Make<BoxCollider>("outOfField", world);
		outOfField.gameObject.layer = 14;
		outOfField.transform.position = new Vector3(0f, -50f, 0f);
		outOfField.size = new Vector3(20000f, 0f, 20000f);
		EngineHost.RaycastProvider = (ray, dist, mask) => {
			RaycastHit? hit = null;
			if (ground != null && ray.direction.y <= -0.1f && (mask & (1 << 10)) != 0) {
				float t = Mathf.Max(0f, ray.origin.y) / -ray.direction.y;
				Vector3 p = ray.origin + ray.direction * t;
				hit = new RaycastHit { point = new Vector3(p.x, 0f, p.z), normal = Vector3.up, distance = t, collider = ground };
			}
			if ((mask & ~(1 << 10)) != 0)
				foreach (Collider c in raceContacts.Solids())	// a ray that starts inside a collider doesn't meet it
					if (c is BoxCollider b && (mask & (1 << b.gameObject.layer)) != 0 && b.gameObject.layer != 10) {
						float len = Mathf.Min(dist, 10000f), t = raceContacts.Enter(b, ray.origin, ray.origin + ray.direction * len) * len;
						if (t > 0f && (hit == null || t < hit.Value.distance)) hit = new RaycastHit { point = ray.origin + ray.direction * t, normal = -ray.direction, distance = t, collider = b };
					}
			return hit;
		};
		for (int i = 1; i <= chks; i++) Gate("chk" + i.ToString("d2"), world, Mathf.PI * 2f * (i - 1) / chks, new Vector3(300f, 200f, 4f));
		autoCruiseTargetsContainer cruise = Wiring.Make<autoCruiseTargetsContainer>("cruiseTargets", world);
		cruise.gameObject.tag = "cruiseTargets";
		cruise._cruiseTargets = new Transform[0];
		for (int i = 0; i < CruiseTargets; i++) {
			Transform t = Wiring.Obj("target" + i.ToString("d2"), cruise.transform).transform;
			float a = Mathf.PI * 2f * i / CruiseTargets;
			t.position = OnTrack(a);
			t.rotation = Along(a);
		}
		Wiring.Get<courseBonusEffects>(Gate("bonusEnergy", world, Mathf.PI / chks, new Vector3(300f, 200f, 20f)).gameObject)._type = 1;
		courseLapEffects lap = Wiring.Make<courseLapEffects>("courseLapEffects", world);
		lap._effectObj = new[] { Wiring.Obj("lapOdd", lap.transform), Wiring.Obj("lapEven", lap.transform, false) };
		Wiring.Make<raceContacts>("raceContacts", world);
		getFPS fps = Wiring.Make<getFPS>("getFPS", world);
		fps.dbgText = Wiring.Get<Text>(fps.gameObject);

		// racingSystem: the start grid behind chk01, the podium at the centre
		racingSystem rs = Wiring.Make<racingSystem>("racingSystem");
		rs._photonView = Wiring.Get<PhotonView>(rs.gameObject);
		rs._startPositions = new GameObject[8];
		for (int j = 0; j < 8; j++) {
			float a = -(40f + 30f * j) / TrackRadius;
			rs._startPositions[j] = Wiring.Obj("startPosition" + j, rs.transform);
			rs._startPositions[j].transform.position = OnTrack(a, j % 2 == 0 ? -20f : 20f);
			rs._startPositions[j].transform.rotation = Along(a);
		}
		rs._wpBase = Wiring.Obj("_wpBase", rs.transform, false);
		rs._wpPos = new Transform[3];
		for (int i = 0; i < 3; i++) { rs._wpPos[i] = Wiring.Obj("_wpPos" + i, rs._wpBase.transform).transform; rs._wpPos[i].position = Podium(i); }
		rs._resultRanks = Wiring.Obj("_resultRanks", rs._wpBase.transform);
		rs._resultPlayerNames = new UILabel[3];
		for (int i = 0; i < 3; i++) rs._resultPlayerNames[i] = Wiring.Make<UILabel>("_resultPlayerNames" + i, rs._resultRanks.transform);
		rs._debugObj = Wiring.Obj("_debugObj", rs.transform, false);
		rs._dbgText = Wiring.Make<UILabel>("_dbgText", rs._debugObj.transform);

		// racingUI: HUD (both layouts), start sign, messages, name tags, results, GP table, pause menu
		Transform ui = Wiring.Make<UIPanel>("racingPanel").transform;
		racingUI r = Wiring.Make<racingUI>("racingUI", ui);
		Transform root = Put(r, r.transform, true, "_root");
		Transform hud = Put(r, root, false, "_uiCommonRoot");
		Put(r, hud, true, "_uiSpd", "_uiPoslap", "_uiPlayers", "_uiSpdObj", "_uiPoslapLeft", "_info2label", "_rsRing");
		r._uiPoslapTween = Wiring.Get<TweenAlpha>(r._uiPoslap.gameObject);
		Put(r, Put(r, hud, false, "_uiReloadL"), true, "_uiReloadHeatL", "_uiReloadEnergyL");
		Put(r, Put(r, hud, false, "_uiReloadR"), true, "_uiReloadHeatR", "_uiReloadEnergyR");
		Put(r, hud, false, "_overrideStart", "_jkrStart", "_jkrRedMask");
		Wiring.Get<UIPanel>(Put(r, hud, false, "_uiHit").gameObject);	// the hit and damage markers: NGUI draws them as HUD panels
		Wiring.Get<UIPanel>(Put(r, hud, false, "_uiDam").gameObject);
		Put(r, Put(r, hud, false, "_uiErrBst"), true, "_uiErrBstPrg");
		Put(r, Put(r, hud, false, "_uiErrOr"), true, "_uiErrOrPrg");
		Put(r, Put(r, hud, false, "_uiErrDam"), true, "_uiErrDamPrg");
		Put(r, Put(r, hud, false, "_uiSelfDrive"), true, "_uiSelfDrivePrg");
		Put(r, Put(r, hud, true, "_mesTw"), true, "_mesLabel");
		foreach (string n in new[] { "01", "02" })
			Put(r, Put(r, root, false, "_rootUI" + n), true, "_ui" + n + "EnergyPer", "_ui" + n + "EnergyBarLeft", "_ui" + n + "EnergyBarRight", "_ui" + n + "HealthPer",
				"_ui" + n + "HealthBarLeft", "_ui" + n + "HealthBarRight", "_ui" + n + "OrPer", "_ui" + n + "OrBarLeft", "_ui" + n + "OrBarRight", "_ui" + n + "Assist",
				"_ui" + n + "OrContainer", "_ui" + n + "OrAlpha");
		Transform tags = Wiring.Obj("nameTags", hud).transform;
		r._playerNameTag = new Transform[6]; r._playerNameLabel = new UILabel[6]; r._playerNameLockon = new UISprite[6]; r._playerNameMoreInfo = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			r._playerNameTag[i] = Wiring.Obj("_playerNameTag" + i, tags, false).transform;
			r._playerNameLabel[i] = Wiring.Make<UILabel>("_playerNameLabel" + i, r._playerNameTag[i]);
			r._playerNameLockon[i] = Wiring.Make<UISprite>("_playerNameLockon" + i, r._playerNameTag[i]);
			r._playerNameMoreInfo[i] = MoreInfo("_playerNameMoreInfo" + i, r._playerNameTag[i], false);
		}
		Put(r, Put(r, tags, false, "_breakableTag"), true, "_breakableLabel", "_breakableLockon");
		r._breakableMoreInfo = MoreInfo("_breakableMoreInfo", r._breakableTag, true);
		Put(r, Put(r, r.transform, true, "_stLoadingObj"), true, "_tipsText");
		Transform sign = Put(r, r.transform, false, "_stSignObj");
		Put(r, sign, true, "_stSignTween", "_stObj01", "_stObj02", "_stObj03", "_stCircle");
		Put(r, r.transform, false, "_loadingObj", "_resultCam");
		Wiring.Get<Camera>(r._resultCam);
		Transform result = Put(r, r.transform, false, "_resultUI");
		Put(r, result, true, "_resultRankLabel", "_resultExpLabel");
		r._raceEndBtn = Wiring.Make<UIButton>("racingUI.exitRace", result).gameObject;
		r._raceAgainBtn = Wiring.Make<UIButton>("racingUI.poseRetry", result).gameObject;
		Put(r, result, false, "_raceEndWaitText");
		Transform gp = Put(r, result, false, "_gpScoreObj");
		r._gpPlayerName = new UILabel[6]; r._gpPlayerScore = new UILabel[6];
		for (int i = 0; i < 6; i++) { r._gpPlayerName[i] = Wiring.Make<UILabel>("_gpPlayerName" + i, gp); r._gpPlayerScore[i] = Wiring.Make<UILabel>("_gpPlayerScore" + i, gp); }
		Transform pause = Put(r, ui, false, "_poseMenuObj");
		foreach (string m in new[] { "poseContinue", "poseRetry", "poseExitrace", "poseShowGamepad", "poseShowKeyboard", "showKeyAssign" }) Wiring.Make<UIButton>("racingUI." + m, pause);
		Put(r, pause, false, "_poseMenuGamepad", "_poseMenuKeyboard");

		// racingTutorial: the help panel (from the pause menu) and the first race's prompt
		racingTutorial help = Wiring.Make<racingTutorial>("racingTutorial", ui);
		help._poseMenu = r._poseMenuObj;
		help._tutorialRoot = Wiring.Obj("_tutorialRoot", ui, false);
		Wiring.Buttons(help, help._tutorialRoot.transform);
		help._confirmHelp = new[] { Wiring.Obj("_confirmHelp0", ui, false), Wiring.Obj("_confirmHelp1", ui, false) };
		Wiring.Button(help, "openPanel", help._tutorialRoot.transform).transform.SetParent(pause, false);
		foreach (string m in new[] { "confirmShowHelp", "confirmCloseHelp" }) Wiring.Button(help, m, help._tutorialRoot.transform).transform.SetParent(help._confirmHelp[0].transform, false);
		help._titleLabel = Wiring.Make<UILabel>("_titleLabel", help._tutorialRoot.transform);
		help._detailLabel = Wiring.Make<UILabel>("_detailLabel", help._tutorialRoot.transform);
		help._localizeTitle = Wiring.Get<UILocalize>(help._titleLabel.gameObject);
		help._localize = Wiring.Get<UILocalize>(help._detailLabel.gameObject);
		help._movRoot = Wiring.Obj("_movRoot", help._tutorialRoot.transform, false);
		help._movPlace = Wiring.Make<UITexture>("_movPlace", help._movRoot.transform);
		help._movTex = new MovieTexture[21];
		help._noImgTexture = new Texture2D(1, 1);
		help._scrollMenu = Wiring.Make<UIScrollView>("_scrollMenu", help._tutorialRoot.transform);
		Wiring.Fill(r, 6);
	}

	// a trigger box across the track at angle a
	static BoxCollider Gate(string name, Transform parent, float a, Vector3 size) {
		BoxCollider b = Wiring.Make<BoxCollider>(name, parent);
		b.isTrigger = true;
		b.size = size;
		b.transform.position = OnTrack(a);
		b.transform.rotation = Along(a);
		return b;
	}

	// the locked target's info panel (moreInfomationAstUI), hidden until racingUI shows it
	static GameObject MoreInfo(string name, Transform parent, bool breakable) {
		moreInfomationAstUI m = Wiring.Make<moreInfomationAstUI>(name, parent, false);
		m._breakableObj = breakable;
		Wiring.Fill(m);
		return m.gameObject;
	}
}

// The engine's contact messages for the race, judged each frame along each body's path since the last frame (for a machine, a jump of
// more than 50, a return to the course, counts only where it lands):
// - a machine (tagged "Player") that passes through a trigger box (a checkpoint or a pad) gets OnTriggerEnter(that box), and the box's
//   scripts get OnTriggerEnter(the machine's collider, and its layer-20 part);
// - a body's own collider (a bullet, a bomb, a machine) that meets a solid collider of a machine, a breakable, the ground (layer 10) or
//   the out-of-field (layer 14): OnCollisionEnter on both sides, each naming the other, or OnTriggerEnter on both where the body's
//   collider is a trigger. Machines pass through each other (this stand-in has no contact response to part them).
public class raceContacts : MonoBehaviour {
	BoxCollider[] _zones;
	Dictionary<GameObject, Vector3> _last = new Dictionary<GameObject, Vector3>();
	HashSet<(Component, Component)> _inside = new HashSet<(Component, Component)>();

	void Start() { _zones = Array.FindAll(transform.parent.GetComponentsInChildren<BoxCollider>(), b => b.isTrigger); }

	// the active solid colliders that bodies and rays meet
	public static List<Collider> Solids() {
		List<Collider> l = new List<Collider>();
		foreach (GameObject go in EngineHost.AllObjects())
			if ((go.tag == "Player" || go.tag == "breakable" || go.layer == 10 || go.layer == 14) && go.activeInHierarchy && go.GetComponent<Collider>() is Collider c && !c.isTrigger) l.Add(c);
		return l;
	}

	void Update() {
		HashSet<(Component, Component)> inside = _inside;
		_inside = new HashSet<(Component, Component)>();
		Dictionary<GameObject, Vector3> start = new Dictionary<GameObject, Vector3>();	// where each body's path this frame starts
		List<Collider> bodies = new List<Collider>();
		foreach (GameObject go in EngineHost.AllObjects()) {
			Collider c = go.GetComponent<Rigidbody>() != null && go.activeInHierarchy ? go.GetComponent<Collider>() : null;
			if (c == null) continue;
			bodies.Add(c);
			Vector3 p = go.transform.position, from;
			if (!_last.TryGetValue(go, out from) || go.tag == "Player" && (p - from).magnitude > 50f) from = p;
			start[go] = from;
		}
		_last = new Dictionary<GameObject, Vector3>();
		List<Collider> solids = Solids();
		foreach (Collider c in bodies) {
			GameObject m = c.gameObject;
			Vector3 p = m.transform.position, from = start[m];
			_last[m] = p;
			if (m.tag == "Player")
				foreach (BoxCollider z in _zones)
					if (Enter(z, from, p) >= 0f && Met(inside, c, z)) {
						m.SendMessage("OnTriggerEnter", z, SendMessageOptions.DontRequireReceiver);
						foreach (Collider mc in m.GetComponentsInChildren<Collider>())
							if (mc.gameObject == m || mc.gameObject.layer == 20) z.SendMessage("OnTriggerEnter", mc, SendMessageOptions.DontRequireReceiver);
					}
			foreach (Collider o in solids) {
				GameObject og = o.gameObject;
				Vector3 oFrom;
				if (og == m || og.tag == "Player" && m.tag == "Player" || !(o is BoxCollider b)) continue;
				Vector3 shift = start.TryGetValue(og, out oFrom) ? og.transform.position - oFrom : Vector3.zero;	// the path as seen from the other side
				if (Enter(b, from - shift, p) < 0f || !Met(inside, c, o)) continue;
				if (c.isTrigger) { m.SendMessage("OnTriggerEnter", o, SendMessageOptions.DontRequireReceiver); og.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver); }
				else { m.SendMessage("OnCollisionEnter", new Collision { collider = o }, SendMessageOptions.DontRequireReceiver); og.SendMessage("OnCollisionEnter", new Collision { collider = c }, SendMessageOptions.DontRequireReceiver); }
			}
		}
	}

	// a meeting this frame: true when it is new
	bool Met(HashSet<(Component, Component)> inside, Component a, Component b) { _inside.Add((a, b)); return !inside.Contains((a, b)); }

	// where the segment a-b first meets the box (0..1 along it), or -1
	public static float Enter(BoxCollider box, Vector3 from, Vector3 to) {
		Vector3 h = box.size * 0.5f, a = box.transform.InverseTransformPoint(from) - box.center, b = box.transform.InverseTransformPoint(to) - box.center;
		float t0 = 0f, t1 = 1f;
		for (int i = 0; i < 3; i++) {
			float d = b[i] - a[i];
			if (Mathf.Abs(d) < 1e-6f) { if (a[i] < -h[i] || a[i] > h[i]) return -1f; continue; }
			float u = (-h[i] - a[i]) / d, v = (h[i] - a[i]) / d;
			t0 = Mathf.Max(t0, Mathf.Min(u, v));
			t1 = Mathf.Min(t1, Mathf.Max(u, v));
			if (t0 > t1) return -1f;
		}
		return t0;
	}
}
