using UnityEngine;
using UnityEngine.EventSystems;

public class TileObject : MonoBehaviour
{
    private ConstObjects.Object objId;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after Awake. An object set before Start is reset to Empty here.
        objId = ConstObjects.Object.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public ConstObjects.Object GetObjId() 
    {
        return objId;
    }

    public void SetObject(ConstObjects.Object objId) 
    {
        this.objId = objId;
    }
}
