/*
 * Represents one grid tile with a ground sprite child and an object sprite child, and turns clicks
 * into actions based on the current mode. Awake finds the parent's GameFieldHandler and
 * TileActionHandler and the two children; Start reads the tile's coordinates from its name.
 * Changes made through TileActionHandler come back through SetObject and RemoveObject, which
 * update the id and the sprite together.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TileHandler : MonoBehaviour, IPointerClickHandler
{
    private int x;
    private int y;
    public ConstGrounds.Ground groundId;
    public ConstObjects.Object objectId;
    private GameObject groundObj;
    private GameObject objectObj;
    private GameFieldHandler gameFieldHandler;
    private TileActionHandler tileActionHandler;

    public void Awake()
    {
        // The parent must carry both handlers, and the children must be named "TileGround" and
        // "TileObject", or these lookups return null or throw.
        gameFieldHandler = transform.parent.GetComponent<GameFieldHandler>();
        tileActionHandler = transform.parent.GetComponent<TileActionHandler>();
        groundObj = transform.Find("TileGround").gameObject;
        objectObj = transform.Find("TileObject").gameObject;
    }

    private void SetCoordinates()
    {
        // Expects a name such as "Tile_3_5": parts[1] becomes x = 3 and parts[2] becomes y = 5,
        // and the first part is ignored.
        string[] parts = transform.name.Split('_');
        x = int.Parse(parts[1]);
        y = int.Parse(parts[2]);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Modes are checked in the order build, destroy, info, so only the first active mode
        // handles the click.
        if (gameFieldHandler.modepanelController.InBuildMode())
        {
            ConstObjects.Object SelectedObjectId = gameFieldHandler.GetSelectedObjFromList();
            // The rule sees the tile's current object, the selected object and the ground, and the
            // cost is charged only after this passes.
            if (ObjectInfo.IsBuildAllowed(objectId, SelectedObjectId, groundId))
            {
                tileActionHandler.PlaceObject(SelectedObjectId, x, y);
            }
        }
        else if (gameFieldHandler.modepanelController.InDestroyMode())
        {
            tileActionHandler.DestroyObject(objectId, x, y);
        }
        else if(gameFieldHandler.modepanelController.InInfoMode())
        {
            if (objectId != ConstObjects.Object.Empty)
            {
                gameFieldHandler.OpenFrameUpgradePanel(this);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Coordinates stay 0 until Start runs, so clicks handled earlier would target (0, 0).
        SetCoordinates();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetGround(ConstGrounds.Ground groundId)
    {
        this.groundId = groundId;
        gameFieldHandler.SetGroundSprite(groundObj.GetComponent<SpriteRenderer>(), groundId);
    }

    public void SetObject(ConstObjects.Object objectId, int rotation =0)
    {
        this.objectId = objectId;
        gameFieldHandler.SetObjectSprite(objectObj.GetComponent<SpriteRenderer>(), objectId);
        // Resetting to identity first makes the rotation absolute rather than adding to the
        // previous one. For example, rotation 1 gives 270 degrees about z.
        objectObj.transform.rotation = Quaternion.identity;
        objectObj.transform.Rotate(new Vector3(0, 0, 360-rotation*90));
    }

    public void RemoveObject()
    {
        this.objectId = ConstObjects.Object.Empty;
        // Only the sprite is cleared; the child's rotation is kept and gets reset by the next
        // SetObject.
        objectObj.GetComponent<SpriteRenderer>().sprite = null; 
    }

    public bool ObjectIsRoad()
    {
        return ObjectInfo.IsRoad(objectId);
    }

    public bool ObjectIsProduction()
    {
        return ConstObjects.IsProduction(objectId);
    }

    public bool GroundIs(ConstGrounds.Ground groundId)
    {
        return this.groundId == groundId;
    }

    public ConstObjects.Object GetObjectId()
    {
        return this.objectId;
    }

    public ConstGrounds.Ground GetGroundId()
    {
        return this.groundId;
    }

    public int GetX()
    {
        return this.x;
    }

    public int GetY()
    {
        return this.y;
    }

    public TileActionHandler GetTileActionHandler()
    {
        return this.tileActionHandler;
    }
}
