// Stand-in for NGUI's label (UILabel): only the text that NGUI would render; NGUI itself is not
// rebuilt.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}
