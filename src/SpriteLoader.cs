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
        Sprite sprite;
        sprite = Resources.Load<Sprite>("Sprites/Objects/" + obj);
        return sprite;
    }

    public Sprite GetSprite(ConstGrounds.Ground ground)
    {
        Sprite sprite;
        sprite = Resources.Load<Sprite>("Sprites/Grounds/" + ground);
        return sprite;
    }
}
