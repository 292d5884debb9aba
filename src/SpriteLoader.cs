using UnityEngine;

public class SpriteLoader : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Sprite GetSprite(ConstObjects.Object obj)
    {
        // The enum's name is the file name, so Road_T loads "Sprites/Objects/Road_T" from a
        // Resources folder; Resources.Load returns null when nothing matches.
        return Resources.Load<Sprite>("Sprites/Objects/" + obj);
    }

    public Sprite GetSprite(ConstGrounds.Ground ground)
    {
        return Resources.Load<Sprite>("Sprites/Grounds/" + ground);
    }
}
