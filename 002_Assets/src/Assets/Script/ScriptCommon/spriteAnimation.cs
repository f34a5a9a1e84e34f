/*
 * Cycles a UISprite through numbered frames every _spd seconds, looping from _num back to 1.
 */
using UnityEngine;
using System.Collections;

public class spriteAnimation : MonoBehaviour {

    public string _baseName;
    public int _num;
    public float _spd;

    int _currentNum;

    public UISprite _sprite;

	// Use this for initialization
	void Start () {
        // The first switch, after one wait, goes to frame 2, so frame 1 appears only if the sprite
        // already shows it.
        _currentNum = 1;
	
        StartCoroutine(playAnim());
	}

    IEnumerator playAnim()
    {
        while(true)
        {
            yield return new WaitForSeconds(_spd);
            _currentNum++;
            if(_currentNum > _num)
            {
                _currentNum = 1;
            }
            // Frames below 10 get a leading zero: base "fx" gives "fx07" for 7 and "fx12" for 12.
            if(_currentNum < 10)
            {
                _sprite.spriteName = _baseName + "0" + _currentNum;
            }
            else
            {
                _sprite.spriteName = _baseName + _currentNum;
            }
        }
    }
}
