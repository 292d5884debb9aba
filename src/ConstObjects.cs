/*
 * Defines the ids for placeable objects, their groups, their property keys and resource kinds,
 * plus helpers that classify an object id. GetGroupId and IsProduction both encode which objects
 * count as production, so a new object must be added to both to be treated the same way. Saved
 * maps hold these ids through GameFieldObject, and ObjectList builds sprite paths from the member
 * names, so renaming or reordering members changes how existing saves and sprites resolve.
 */
using UnityEngine;
using System;

public static class ConstObjects
{
    [Serializable]
    public enum Group
    {
        Group_Empty,
        Group_Road,
        GroupProduction,
        GroupProductionRess
    }

    [Serializable]
    public enum Object
    {
        Empty,
        Road_All,
        Road_Ankle,
        Road_None,
        Road_Opposite,
        Road_Single,
        Road_T,
        Townhall_01,
        House_01,
        House_02,
        Woodcutter_01,
        Wood_01,
        Mill_01,
        Wheat_01,
        Fishery_01
    }

    public enum ObjectProperty 
    {
        Cost_Gold,
        Cost_Wood,
        Cost_Food,
        Cost_Crystal,

        Production_Gold,
        Production_Wood,
        Production_Food,
        Production_Crystal,

        BuildAllowed_Grass,
        BuildAllowed_Mud,
        BuildAllowed_Water,
        BuildAllowed_Desert,

        IsIndestructable,
        IsRoad,
        IsFarm,
        IsFarmable
    }

    public enum Ressource 
    {
        RessGold, RessWood, RessFood, RessCrystal
    }

    /// <summary>
    /// True for the same six objects that GetGroupId puts in GroupProduction; resource objects such
    /// as Wood_01 and Wheat_01 return false.
    /// </summary>
    public static bool IsProduction(Object obj) 
    {
        return obj.Equals(Object.Townhall_01) || obj.Equals(Object.House_01) || obj.Equals(Object.House_02) ||
            obj.Equals(Object.Woodcutter_01) || obj.Equals(Object.Mill_01) || obj.Equals(Object.Fishery_01);
    }

    public static bool IsWood(Object obj) 
    {
        return obj.Equals(Object.Wood_01);
    }

    public static bool IsWheat(Object obj)
    {
        return obj.Equals(Object.Wheat_01);
    }

    /// <summary>
    /// Every listed member returns a group; only a value outside the enum, such as one cast from an
    /// int, reaches default, which logs an error and falls back to Group_Empty so callers still
    /// receive a valid group.
    /// </summary>
    public static Group GetGroupId(Object objId)
    {
        switch (objId)
        {
            case Object.Empty: return Group.Group_Empty;

            case Object.Road_All: return Group.Group_Road;
            case Object.Road_Ankle: return Group.Group_Road;
            case Object.Road_None: return Group.Group_Road;
            case Object.Road_Opposite: return Group.Group_Road;
            case Object.Road_Single: return Group.Group_Road;
            case Object.Road_T: return Group.Group_Road;

            case Object.Townhall_01: return Group.GroupProduction;
            case Object.House_01: return Group.GroupProduction;
            case Object.House_02: return Group.GroupProduction;
            case Object.Woodcutter_01: return Group.GroupProduction;
            case Object.Mill_01: return Group.GroupProduction;
            case Object.Fishery_01: return Group.GroupProduction;

            case Object.Wood_01: return Group.GroupProductionRess;
            case Object.Wheat_01: return Group.GroupProductionRess;

            default: Debug.LogError(objId + " is not assigned to an object group!"); return Group.Group_Empty;
        }
    }
}
