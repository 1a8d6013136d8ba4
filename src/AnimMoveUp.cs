/*
 * Sends its object drifting up without end: on start it tweens local Y to a random height from 160
 * to 299 over 3.5 to 5 seconds, after a 0.6 to 1.2 second delay.
 */
using DG.Tweening;
using UnityEngine;
using SydaTia.Game;

public class AnimMoveUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
        var y = UnityEngine.Random.Range(160, 300);
        var duration =UnityEngine.Random.Range(3.5f, 5);
        var delay = 	UnityEngine.Random.Range(0.6f, 1.2f);
        transform.DOLocalMoveY(y, duration).SetDelay(delay).SetLoops(-1);
    }

    void PlayAnim()
    {
        var y = UnityEngine.Random.Range(160, 300);
        var duration = UnityEngine.Random.Range(3.5f, 5);
        var delay = UnityEngine.Random.Range(0.6f, 1.2f);
        transform.DOLocalMoveY(y, duration).SetDelay(delay).SetLoops(1).OnComplete(delegate() { PlayAnim(); });
    }
}
