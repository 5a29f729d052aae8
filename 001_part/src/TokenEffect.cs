/*
 * Spawns totalTokens token prefabs at pos under parent. Each gets a random initial velocity of up
 * to 3 on each of x and y, and flies to target.
 */
using UnityEngine;
using UnityEngine.UI;

public class TokenEffect : MonoBehaviour
{
    public GameObject tokenPrefab;
    public Transform target;

    public RectTransform parent;

    public void DoEffect(int totalTokens, Vector3 pos)
    {
        for(int i = 0; i < totalTokens; i ++)
        {
            GameObject tokenObj = Instantiate(tokenPrefab, pos, Quaternion.identity, parent);
            tokenObj.GetComponent<TokenMover>().SetTarget(new Vector3(Random.Range(-1f, 1f) * 3f, Random.Range(-1f, 1f) * 3f, 0), target);
        }
    }
}
