/*
 * Gives an object health that colliding bullets reduce by their power, destroying each bullet;
 * once health reaches zero, its bomb is told to explode a single time.
 */
using UnityEngine;

public class breakableObject : MonoBehaviour {

	public string _name;
	public nonHitBombSystem _bomb;
	public int _currentHealth;
	public int _maxHealth;
	bool _once;

	// Use this for initialization
	void Start () {
		// Renames the object to _name with "0" prefixed.
		this.name="0"+_name;
	}
	
	// Update is called once per frame
	void Update () {
		if(_currentHealth<=0 && !_once){
			_bomb._explode=true;
			// _once keeps the explosion from being re-triggered while health stays at or below
			// zero.
			_once=true;
		}
	}

	void OnCollisionEnter(Collision col){
		Debug.Log(this.name+"_hit_"+col.gameObject.name);
		if(col.gameObject.GetComponent<bulletSystem>()!=null){

			bulletSystem _bs= col.gameObject.GetComponent<bulletSystem>();
			// Health can go negative; there is no clamp.
			_currentHealth-=_bs._wepPow;
			Debug.Log(this.name+"_dam_"+_bs._wepPow);

			if(_bs._myBullet){
				commonVariables._uiHit=true;
			}
			Destroy(col.gameObject);
		}

	}
}
