using UnityEngine;

// The furnace menu's buttons, handed on to the furnace set last (placed ones exist only at run time).
public class FurnessMenuScript : MonoBehaviour {

	public FurnessScript furness;

	public void SetFurness(FurnessScript furness)
	{
		this.furness = furness;
	}

	public void AddAll()
	{
		furness.addAll ();
	}

	public void AddLog()
	{
		furness.addLog ();
	}

	public void TakeAll()
	{
		furness.TakeAll ();
	}
}
