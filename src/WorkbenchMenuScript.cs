using UnityEngine;
using UnityEngine.UI;

// The workbench menu's buttons, handed on to the workbench set last (placed ones exist only at run time).
public class WorkbenchMenuScript : MonoBehaviour {

	public WorkbenchScript workbench;

	public void SetWorkbench(WorkbenchScript workbench)
	{
		this.workbench = workbench;
	}

	public void AddAll()
	{
		workbench.addAll ();
	}

	public void AddLog()
	{
		workbench.addLog ();
	}

	public void TakeAll()
	{
		workbench.TakeAll ();
	}

	// The Bullets and Gun rows open their details with a "Craft" button that comes back here.
	public void showDetails(string itemType)
	{
		GameObject row = Global.getChildGameObject(gameObject, itemType);
		Image image = row.transform.Find("ItemImage").GetComponent<Image>();
		FindObjectOfType<MainMenuScript>().itemDetailsShow(itemType, image, true, "Craft", "Workbench");
	}
}
