/*
 * Builds the build-menu list of object buttons and tracks which object is selected. Awake creates
 * one element for each entry in objectList, then selects and highlights the first element.
 * SelectNewObjListElement moves the highlight by changing the alpha of each element's border
 * image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectList : MonoBehaviour
{
    
    public GameObject objListElement;
    public List<ConstObjects.Object> objectList;
    public ConstObjects.Object selectedObject;

    private void InstantiateElements() 
    {
        for (int i = 0; i < objectList.Count; i++) 
        {
            InstantiateElement(objectList[i]);
        }
    }

    private void InstantiateElement(ConstObjects.Object objId) 
    {
        GameObject child = Instantiate(objListElement, GetComponent<RectTransform>());

        // Child 1 of the element holds the icon, loaded by enum name, for example
        // Sprites/Objects/House_01.
        child.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Objects/" + objId);
        child.GetComponent<ObjectListElement>().objId = objId;
    }

    public void SelectNewObjListElement(ConstObjects.Object objId) 
    {
        foreach (Transform child in transform) 
        {
            ObjectListElement objListElement = child.GetComponent<ObjectListElement>();
            // When objId equals the current selection, as it does in Awake, this step clears the
            // border and the next step sets it back to 0.2, so the element ends up highlighted.
            if (selectedObject.Equals(objListElement.objId)) 
            {
                Transform selected = child.transform.GetChild(2);
                Image borderImage = selected.GetComponent<Image>();
                Color color = borderImage.color;
                color.a = 0.0f;
                borderImage.color = color;
            }

            if (objId.Equals(objListElement.objId)) 
            {
                Transform selected = child.transform.GetChild(2);
                Image borderImage = selected.GetComponent<Image>();
                Color color = borderImage.color;
                color.a = 0.2f;
                borderImage.color = color;
            }
        }

        selectedObject = objId;
    }


    void Awake()
    {
        InstantiateElements();

        // Needs at least one entry in objectList, since child 0 is read here.
        selectedObject = transform.GetChild(0).GetComponent<ObjectListElement>().objId;
        SelectNewObjListElement(selectedObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
