/*
 * Holds a free-text note edited in a multi-line inspector field.
 */
using UnityEngine;

public class NoteDetails : MonoBehaviour {
	[TextArea( 3, 10 )]
	public string details;
}
