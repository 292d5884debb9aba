/*
 * Handles clicks on one build-menu entry. A second click on the entry that is already selected
 * opens the info panel. While the panel is open, any click fills it with this entry's object
 * before the selection moves here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ObjectListElement : MonoBehaviour, IPointerClickHandler
{
    public ConstObjects.Object objId;
    private FrameInfoPanel frameInfoPanel;


    private void Awake()
    {
        // GameObject.Find only returns active objects, so the panel must be active when this runs.
        frameInfoPanel = GameObject.Find("FrameInfopanel").GetComponent<FrameInfoPanel>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ObjectList objList = transform.parent.GetComponent<ObjectList>();

        if (objList.selectedObject == objId)
        {
            frameInfoPanel.gameObject.SetActive(true);
            Debug.Log("New Panel");
        }

        else 
        {
            if (frameInfoPanel.gameObject.activeSelf)
            {
                Debug.Log("Switched");
            }
        }

        if (frameInfoPanel.gameObject.activeSelf) 
        {
            frameInfoPanel.SetData(objId);
        }
        objList.SelectNewObjListElement(objId);
    }
}
