/*
 * Repeatedly plays a random bomb's animation and waits for it to finish. When that bomb is
 * goodBomb, it spawns a copy of moverOrginal with startPath queued, then starts BombShoot again by
 * name.
 */
using UnityEngine;
using System.Collections;

public class WulkanLavaShooter : MonoBehaviour
{
    public GameObject [] bombs;
    public GameObject goodBomb;
    public CurvePathMover moverOrginal;
    
    public CurvePaths startPath;
    
    void Start()
    {
        StartCoroutine("BombShoot");
    }
    IEnumerator BombShoot()
    {
        // The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can come
        // up.
        int i = Random.Range(0,bombs.Length);
        GameObject bomb = bombs[i];
        bomb.animation.Play();
        
        while(bomb.animation.isPlaying)
        {
            yield return 0;
        }
        if(bomb == goodBomb)
        {
            CurvePathMover mover = (CurvePathMover)Instantiate(moverOrginal);
            mover.curvePaths.Add(startPath);
        }
        
    
        StartCoroutine("BombShoot");
        yield return 0;
    }

}
