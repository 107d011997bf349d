using UnityEngine;
//Used as the marker for "Is a block". Anything that as this component will be recognised
//by the editor tools as editable

public class qb_Object : MonoBehaviour
{

}
