using UnityEngine;

//Public API for ne editing system

public class qb_Group : MonoBehaviour
{

    public string groupName;

    private bool visible;

    private bool frozen = false;

    //Add an existing game object to this group (as a child)
    public void AddObject(GameObject newObject)
    {
        // Setting parent this way keeps the object's world position.
        newObject.transform.parent = this.transform;
    }

    //Mark the group as hidden
    public void Hide()
    {
        // Only sets the flag; renderers are not touched here.
        this.visible = false;
    }

    //Mark the group as visible
    public void Show()
    {
        this.visible = true;
    }

    //Mark the group as frozen
    public void Freeze()
    {
        this.frozen = true;
    }

    //Mark the group as no longer frozen
    public void UnFreeze()
    {
        this.frozen = false;
    }

    //Remove the group + all object
    public void CleanUp()
    {
        // Destroys the group and all its children at once, not at the end of the frame.
        DestroyImmediate(this.gameObject);
    }


}
