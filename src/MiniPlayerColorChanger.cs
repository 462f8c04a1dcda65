using UnityEngine;

/// <summary>
/// Placeholder with no behaviour yet.
/// </summary>
public class MiniPlayerColorChanger : MonoBehaviour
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
