using UnityEngine;

// The grindstone menu's buttons, handed on to the grindstone set last (placed ones exist only at run time).
public class GrindstoneMenuScript : MonoBehaviour {

	public GrindstoneScript grindstone;

	public void SetGrindstone(GrindstoneScript grindstone)
	{
		this.grindstone = grindstone;
	}

	public void AddAll()
	{
		grindstone.addAll ();
	}

	public void AddLog()
	{
		grindstone.addLog ();
	}

	public void TakeAll()
	{
		grindstone.TakeAll ();
	}
}
