/*
 * Declares a component with no members, so it adds no behavior.
 */
using UnityEngine;

public class onClick_Achievements : MonoBehaviour {


}
