/*
 * Spawns a prefab from Resources/Effect by name at a position and destroys it after t seconds.
 */
using UnityEngine;

public static class SimpleFactory
{
    public static void CreateEffect(string effectName, Vector3 pos, float t)
    {
        GameObject effect = MonoBehaviour.Instantiate(Resources.Load("Effect/" + effectName)) as GameObject;

        effect.transform.position = pos;
        MonoBehaviour.Destroy(effect, t);
    }
}
