/*
 * Holds inspector-set references to a lock object, a label object and a box collider.
 */
using UnityEngine;

public class LevelSelectionLocker : MonoBehaviour
{
    public GameObject lockObject;
    public GameObject levelLabel;
    public BoxCollider collider;
}
