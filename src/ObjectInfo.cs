/*
 * Holds a static table of per-object game data (names, descriptions, build costs, production per
 * resource, which grounds accept the object, flags and upgrade links) and answers queries about
 * it. The table is an array indexed by each object's numeric enum value. It is built on the first
 * query, when GetInfo calls CreateInfo, and every public lookup goes through GetInfo. CreateInfo
 * first gives every slot the defaults from the ObjInfo constructor and then overrides only the
 * listed entries. IsBuildAllowed combines the occupancy check with a per-ground dispatch, and
 * GetLevel walks downgrade links to rank an object.
 */
using System;
using UnityEngine;

public static class ObjectInfo
{
 
   /// <summary>
   /// Null until the first GetInfo call; after that it holds one row for each name in
   /// ConstObjects.Object.
   /// </summary>
   private static ObjInfo[] info;

    /// <summary>
    /// A mutable record for one object; its fields are public so that CreateInfo can assign them
    /// one at a time.
    /// </summary>
    class ObjInfo
    {
            public ConstObjects.Object objId;
            public ConstObjects.Object downgradeObjId;
            public ConstObjects.Object upgradeObjId;

            public string name;
            public string description;

            public int costGold;
            public int costWood;
            public int costFood;
            public int costCrystal;

            public int prodGold;
            public int prodWood;
            public int prodFood;
            public int prodCrystal;

            public bool buildAllowedOnGrass;
            public bool buildAllowedOnMud;
            public bool buildAllowedOnWater;
            public bool buildAllowedOnDesert;
            
            public bool isDestructable;
            public bool isRoad;
            public bool isFarm;
            public bool isFarmable;

            /// <summary>
            /// Starts an object as free, unbuildable on any ground, destructible and without links.
            /// The production fields are not set here, so they start at int's default of 0. Any
            /// field that CreateInfo does not override keeps these values.
            /// </summary>
            public ObjInfo(ConstObjects.Object objId)
            {
                this.objId = objId;

                // Empty as a link target means "no link"; GetLevel stops on it and
                // IsUpgradeAllowed tests for it.
                this.downgradeObjId = ConstObjects.Object.Empty;
                this.upgradeObjId = ConstObjects.Object.Empty;

                this.name = String.Empty;
                this.description = String.Empty;

                this.costGold = 0;
                this.costWood = 0;
                this.costFood = 0;
                             
                this.costCrystal = 0;

                this.buildAllowedOnGrass = false;
                this.buildAllowedOnMud = false;
                this.buildAllowedOnWater = false;
                this.buildAllowedOnDesert = false;

                // Destructible is the default; CreateInfo clears it only for Empty and
                // Townhall_01.
                this.isDestructable = true;
                this.isRoad = false;
                this.isFarm = false;
                this.isFarmable = false;
            }   

            public void SetDownUpgrade(ConstObjects.Object downgradeObjId, ConstObjects.Object upgradeObjId)
            {
                this.downgradeObjId = downgradeObjId;
                this.upgradeObjId = upgradeObjId;
            }

            public void SetNameDescr(string name, string description)
            {
                this.name = name;
                this.description = description;
            }

            public void SetCost(int costGold, int costWood, int costFood, int costCrystal)
            {
                this.costGold = costGold;
                this.costWood = costWood;
                this.costFood = costFood;
                this.costCrystal = costCrystal;
            }

            public void SetBuildAllowed(bool buildAllowedOnGrass, bool buildAllowedOnMud, bool buildAllowedOnWater, bool buildAllowedOnDesert)
            {
                this.buildAllowedOnGrass = buildAllowedOnGrass;
                this.buildAllowedOnMud = buildAllowedOnMud;
                this.buildAllowedOnWater = buildAllowedOnWater;
                this.buildAllowedOnDesert = buildAllowedOnDesert;
            }
        
            public void SetIsDestructable(bool isDestructable)
            {
                this.isDestructable = isDestructable;
            }

    }
      
    /// <summary>
    /// Builds the table on first use, so the getters below never see a null array.
    /// </summary>
    private static ObjInfo[] GetInfo()
    {
        if (info == null)
        {
            CreateInfo();
        }
        return info;
    }

    /// <summary>
    /// Fills the table in two passes. A loop first gives every enum value a default row, and then
    /// the sections below override costs, production, allowed grounds, flags, names and links for
    /// specific objects.
    /// </summary>
    private static void CreateInfo()
    {
        // The array size is the count of enum names, and each index i is cast back to the enum.
        // This assumes the values run from 0 to count-1 without gaps or duplicates.
        int objAmount = Enum.GetNames(typeof(ConstObjects.Object)).Length;
        info = new ObjInfo[objAmount];

        for (int index = 0; index < objAmount; index++)
        {
            info[index] = new ObjInfo((ConstObjects.Object) index);
        }

        


        //######################################################## COST #######################################################################
        //                                                                                                  Gold
        //                                                                                                        Wood
        //                                                                                                              Food
        //                                                                                                                      Crystal
        info[(int)ConstObjects.Object.Road_All].costGold        =       2;          //ROAD
        // Resources not listed stay at 0. For example, Townhall_01 ends up costing 40 gold, 200
        // wood, 450 food and 20 crystal, while Road_All costs only 2 gold.
        info[(int)ConstObjects.Object.Townhall_01].costGold    =      40;          //TOWNHALL
        info[(int)ConstObjects.Object.House_01].costGold    =       2;          //HOUSE1
        info[(int)ConstObjects.Object.House_02].costGold    =      40;          //HOUSE2
        info[(int)ConstObjects.Object.Woodcutter_01].costGold  =       4;          //WOODCUTTER
        info[(int)ConstObjects.Object.Wood_01].costGold        =       2;          //WOOD
        info[(int)ConstObjects.Object.Mill_01].costGold        =       8;          //MILL
        info[(int)ConstObjects.Object.Wheat_01].costGold       =       1;          //WHEAT
        info[(int)ConstObjects.Object.Fishery_01].costGold     =       3;          //FISHERY

                                                            
        // Road_All, Woodcutter_01 and Wood_01 set no wood cost, so they keep 0.
        info[(int)ConstObjects.Object.Townhall_01].costWood    =     200;          //TOWNHALL
        info[(int)ConstObjects.Object.House_01].costWood    =       5;          //HOUSE1
        info[(int)ConstObjects.Object.House_02].costWood    =      35;          //HOUSE2
                                                            
        info[(int)ConstObjects.Object.Mill_01].costWood        =       8;          //MILL
        info[(int)ConstObjects.Object.Wheat_01].costWood       =       1;          //WHEAT
        info[(int)ConstObjects.Object.Fishery_01].costWood     =       7;          //FISHERY
    
        // Only the townhall and the two house levels cost food, and only the townhall costs
        // crystal.
        info[(int)ConstObjects.Object.Townhall_01].costFood    =     450;          //TOWNHALL
        info[(int)ConstObjects.Object.House_01].costFood    =       2;          //HOUSE1
        info[(int)ConstObjects.Object.House_02].costFood    =      25;          //HOUSE2

        info[(int)ConstObjects.Object.Townhall_01].costCrystal =      20;          //TOWNHALL
        //#####################################################################################################################################






        //#################################################### PRODUCTION #####################################################################
        //                                                                                                  Gold
        //                                                                                                        Wood
        //                                                                                                              Food
        //                                                                                                                      Crystal
        info[(int)ConstObjects.Object.Townhall_01].prodGold    =       3;          //TOWNHALL
        // Nothing sets prodCrystal, so GetProductionCrystal returns 0 for every object;
        // Woodcutter_01 and Mill_01 get no production entry either.
        info[(int)ConstObjects.Object.House_01].prodGold    =       1;          //HOUSE1
        info[(int)ConstObjects.Object.House_02].prodGold    =       5;          //HOUSE2

        info[(int)ConstObjects.Object.Wood_01].prodWood        =       1;          //WOOD

        info[(int)ConstObjects.Object.Wheat_01].prodFood       =       1;          //WHEAT
        info[(int)ConstObjects.Object.Fishery_01].prodFood     =       2;          //FISHERY
        //#####################################################################################################################################



        //#################################################### BUILD ON TILES #################################################################

        info[(int) ConstObjects.Object.Road_All].buildAllowedOnGrass        = true;
        // Grass accepts the seven objects listed here, and mud and desert accept the same set
        // without Wood_01 and Wheat_01. House_02 gets no ground flag, so IsBuildAllowed rejects it
        // on every ground.
        info[(int) ConstObjects.Object.Townhall_01].buildAllowedOnGrass    = true;
        info[(int) ConstObjects.Object.House_01].buildAllowedOnGrass    = true;
        info[(int) ConstObjects.Object.Woodcutter_01].buildAllowedOnGrass  = true;
        info[(int) ConstObjects.Object.Wood_01].buildAllowedOnGrass        = true;
        info[(int) ConstObjects.Object.Mill_01].buildAllowedOnGrass        = true;
        info[(int) ConstObjects.Object.Wheat_01].buildAllowedOnGrass       = true;

        info[(int) ConstObjects.Object.Road_All].buildAllowedOnMud        = true;
        info[(int) ConstObjects.Object.Townhall_01].buildAllowedOnMud    = true;
        info[(int) ConstObjects.Object.House_01].buildAllowedOnMud    = true;
        info[(int) ConstObjects.Object.Woodcutter_01].buildAllowedOnMud  = true;
        info[(int) ConstObjects.Object.Mill_01].buildAllowedOnMud        = true;

        // Fishery_01 is the only object allowed on water, and it is allowed on no other ground.
        info[(int) ConstObjects.Object.Fishery_01].buildAllowedOnWater   = true;

        info[(int) ConstObjects.Object.Road_All].buildAllowedOnDesert        = true;
        info[(int) ConstObjects.Object.Townhall_01].buildAllowedOnDesert    = true;
        info[(int) ConstObjects.Object.House_01].buildAllowedOnDesert    = true;
        info[(int) ConstObjects.Object.Woodcutter_01].buildAllowedOnDesert  = true;
        info[(int) ConstObjects.Object.Mill_01].buildAllowedOnDesert        = true;



        // These two are the only objects that IsDestroyAllowed rejects.
        info[(int) ConstObjects.Object.Empty].isDestructable        = false;
        info[(int) ConstObjects.Object.Townhall_01].isDestructable    = false;
        //#####################################################################################################################################


        //####################################################### FLAGS #######################################################################

        for (int index = (int) ConstObjects.Object.Empty + 1; index < (int) ConstObjects.Object.Townhall_01; index++)
        {
            // Every enum value strictly between Empty and Townhall_01 counts as a road, so IsRoad
            // depends on enum order, and any value added in that range becomes a road.
            info[index].isRoad = true;
        }

        // Woodcutter_01 and Mill_01 are the farms, and Wood_01 and Wheat_01 are the farmable
        // objects.
        info[(int) ConstObjects.Object.Woodcutter_01].isFarm               = true;
        info[(int) ConstObjects.Object.Mill_01].isFarm                     = true;

        info[(int) ConstObjects.Object.Wood_01].isFarmable                 = true;
        info[(int) ConstObjects.Object.Wheat_01].isFarmable                = true;


        //#####################################################################################################################################



        //#################################################### NAME/DESCR #####################################################################
        
        info[(int) ConstObjects.Object.Road_All].name       = "Road";
        // Names and descriptions are set only for these nine objects; the others keep
        // String.Empty.
        info[(int) ConstObjects.Object.Townhall_01].name   = "Townhall";
        info[(int) ConstObjects.Object.House_01].name   = "House";
        info[(int) ConstObjects.Object.House_02].name   = "Residence";
        info[(int) ConstObjects.Object.Woodcutter_01].name = "Woodcutter";
        info[(int) ConstObjects.Object.Wood_01].name       = "Wood";
        info[(int) ConstObjects.Object.Mill_01].name       = "Mill";
        info[(int) ConstObjects.Object.Wheat_01].name      = "Wheat";
        info[(int) ConstObjects.Object.Fishery_01].name    = "Fishery";

        info[(int) ConstObjects.Object.Road_All].description       = "Only buildings connected to the townhall will produce goods.";
        info[(int) ConstObjects.Object.Townhall_01].description   = "Every town needs a townhall. It is the foundation of your city. Also produces a small amount of gold if connected to a road.";
        info[(int) ConstObjects.Object.House_01].description   = "Houses produce gold.";
        info[(int) ConstObjects.Object.House_02].description   = "Fancier home for your citizens. Also produces more gold.";
        info[(int) ConstObjects.Object.Woodcutter_01].description = "Woodcutters produce wood, but they need trees around them to produce efficiently.";
        info[(int) ConstObjects.Object.Wood_01].description       = "Is used by the woodcutter to produce the ressource wood.";
        info[(int) ConstObjects.Object.Mill_01].description       = "Mills produce food using surrounding wheat.";
        info[(int) ConstObjects.Object.Wheat_01].description      = "Is used by the mill to produce food for the people.";
        info[(int) ConstObjects.Object.Fishery_01].description    = "Generates food over time. Can only be placed on water.";
        //#####################################################################################################################################


        //################################################### DOWN/UPGRADE ####################################################################

        info[(int) ConstObjects.Object.House_02].downgradeObjId = ConstObjects.Object.House_01;
        // This is the only link pair. It gives House_01 level 1 and House_02 level 2, and it makes
        // House_01 the only object IsUpgradeAllowed accepts.
        info[(int) ConstObjects.Object.House_01].upgradeObjId = ConstObjects.Object.House_02;

        //#####################################################################################################################################

    }


    /// <summary>
    /// Maps a ground to its flag lookup; a value outside the four enum cases logs an error and
    /// refuses the build.
    /// </summary>
    private static bool IsBuildAllowedOnGround(ConstObjects.Object newObj, ConstGrounds.Ground groundId)
    {
        switch (groundId)
        {
            case ConstGrounds.Ground.Tile_Grass:
                return IsBuildAllowedOnGrass(newObj);
            case ConstGrounds.Ground.Tile_Mud:
                return IsBuildAllowedOnMud(newObj);
            case ConstGrounds.Ground.Tile_Water:
                return IsBuildAllowedOnWater(newObj);
            case ConstGrounds.Ground.Tile_Desert:
                return IsBuildAllowedOnDesert(newObj);
        }
        Debug.LogError("Invalid GroundId: " + groundId);
        return false;
    }

    /// <summary>
    /// Only an empty tile may be built on, whatever the new object is.
    /// </summary>
    public static bool IsBuildAllowedOnExistingObj(ConstObjects.Object newObj, ConstObjects.Object existingObj)
    {
        return existingObj == ConstObjects.Object.Empty;
    }

    public static bool IsBuildAllowedOnGrass(ConstObjects.Object objId)
    {
        // Indexes the table by the numeric enum value, as every lookup below does; a value outside
        // 0..count-1 throws IndexOutOfRangeException.
        return GetInfo()[(int) objId].buildAllowedOnGrass;
    }

    public static bool IsBuildAllowedOnMud(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].buildAllowedOnMud;
    }

    public static bool IsBuildAllowedOnWater(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].buildAllowedOnWater;
    }

    public static bool IsBuildAllowedOnDesert(ConstObjects.Object objId)
    {
        return GetInfo()[(int)objId].buildAllowedOnDesert;
    }

    /// <summary>
    /// Occupancy is checked first, and &amp;&amp; short-circuits, so on an occupied tile the ground
    /// lookup never runs. For example, Fishery_01 on an empty water tile passes both checks, but on
    /// an empty grass tile it fails the second.
    /// </summary>
    public static bool IsBuildAllowed(ConstObjects.Object existingObj, ConstObjects.Object newObj, ConstGrounds.Ground groundId)
    {
        bool result = true;
        result = result && IsBuildAllowedOnExistingObj(newObj, existingObj);
        result = result && IsBuildAllowedOnGround(newObj, groundId);
        return result;
    }

    /// <summary>
    /// With the current table this is true only for House_01.
    /// </summary>
    public static bool IsUpgradeAllowed(ConstObjects.Object objId)
    {
        return GetUpgradeObjId(objId) != ConstObjects.Object.Empty;
    }
    public static bool IsDestroyAllowed(ConstObjects.Object objId)
    {     
        return GetInfo()[(int) objId].isDestructable;
    }

    public static bool IsRoad(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].isRoad;
    }

    public static bool IsFarm(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].isFarm;
    }

    public static bool IsFarmable(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].isFarmable;
    }

    /// <summary>
    /// These are the costs of building the object itself; FrameUpgradePanel passes the upgrade
    /// target to show the cost of an upgrade.
    /// </summary>
    public static int GetBuildCostGold(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].costGold;
    }

    public static int GetBuildCostWood(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].costWood;
    }

    public static int GetBuildCostFood(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].costFood;
    }

    public static int GetBuildCostCrystal(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].costCrystal;
    }

    public static int GetProductionGold(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].prodGold;
    }

    public static int GetProductionWood(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].prodWood;
    }

    public static int GetProductionFood(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].prodFood;
    }

    public static int GetProductionCrystal(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].prodCrystal;
    }

    /// <summary>
    /// Counts steps down the downgrade chain until it reaches Empty. House_02 goes to House_01 and
    /// then to Empty, giving 2. Any object without a downgrade gives 1, and Empty itself gives 0.
    /// Every chain must end at Empty for the loop to finish.
    /// </summary>
    public static int GetLevel(ConstObjects.Object objId)
    {
        int currLevel = 0;
        while (objId != ConstObjects.Object.Empty)
        {
            currLevel++;
            objId = GetDowngradeObjId(objId);
        }
        return currLevel;
    }

    public static string GetName(ConstObjects.Object objId)
    {
        // Returns String.Empty for objects that CreateInfo never names, such as Empty.
        return GetInfo()[(int) objId].name;     
    }

    public static string GetDescription(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].description;
    }

    public static ConstObjects.Object GetDowngradeObjId(ConstObjects.Object objId)
    {
        // Returns Empty when no downgrade is set, which is what ends the loop in GetLevel.
        return GetInfo()[(int) objId].downgradeObjId;
    }

    public static ConstObjects.Object GetUpgradeObjId(ConstObjects.Object objId)
    {
        return GetInfo()[(int) objId].upgradeObjId;
    }
}
