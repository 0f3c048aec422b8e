// Stand-in for the blood screen image effect (BleedBehavior): only the overlay's strength, 0 for no
// overlay; the camera effect that draws it is a renderer and is not rebuilt.
using UnityEngine;

public class BleedBehavior : MonoBehaviour
{
	public static float BloodAmount;
}
