/*
 * Marker: UICenterOnChildX skips children carrying this when finding the nearest.
 */
using UnityEngine;

public class UIIgnoreChild : MonoBehaviour
{

}
