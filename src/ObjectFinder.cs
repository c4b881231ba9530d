using UnityEngine;
using Utils;

/// <summary>
/// Holds no state or behavior.
/// </summary>
public class ObjectFinder : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
