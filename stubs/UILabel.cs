// Stand-in for NGUI's label: a behaviour that holds its text; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
