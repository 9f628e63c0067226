/*
 * Serializable pair of a GameObject and a pool size that defaults to 0.
 */
using UnityEngine;

[System.Serializable]
public class IPoolObject
{
    public int poolSize = 0;
    public GameObject poolObject;
}
