using UnityEngine;

/// <summary>
/// Ties a list row (or any clickable object) to the record it shows, so a click handler can read
/// the record back from the clicked object.
/// </summary>
public class Link : MonoBehaviour
{
    public object LinkObject;
}
