/*
 * Serializable pair of a ground id and an object id for one map cell, created by GameFieldCreator
 * and stored in saves; both values are fixed at construction.
 */
using UnityEngine;

[System.Serializable]
public class GameFieldObject 
{
    ConstGrounds.Ground groundId;
    ConstObjects.Object objectId;

    public GameFieldObject(ConstGrounds.Ground groundId, ConstObjects.Object objectId) 
    {
        this.groundId = groundId;
        this.objectId = objectId;
    }

    public ConstGrounds.Ground GetGroundId() 
    {
        return groundId;
    }

    public ConstObjects.Object GetObjectId() 
    {
        return objectId;
    }
}
