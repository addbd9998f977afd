/*
 * Lists the names of the PlayMaker global variables of one kind, sorted; each component's
 * GetGlobalNames calls it with its own kind. Every call builds a new list after calling Init on
 * the global variable collection. Six kinds are handled, one case each.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace com.dravevik.playmaker
{
    /// <summary>
    /// Tools to help with playmaker
    /// </summary>
    public static class PMGlobalTools
    {
        //============================================================================================
        // Methods
        //============================================================================================

        /// <summary>
        /// Gets the global names
        /// </summary>
        /// <returns></returns>
        public static List<string> GetGlobalNameList(PMGloablType type)
        {
            List<string> varNames = new List<string>();
            FsmVariables.GlobalVariables.Init();
            // An enum value without a case returns an empty list.
            switch(type)
            {
                case PMGloablType.BOOL:
                    foreach(FsmBool fsmBool in FsmVariables.GlobalVariables.BoolVariables)
                    {
                        varNames.Add(fsmBool.Name);
                    }
                    break;
                case PMGloablType.INT:
                    foreach(FsmInt fsmInt in FsmVariables.GlobalVariables.IntVariables)
                    {
                        varNames.Add(fsmInt.Name);
                    }
                    break;
                case PMGloablType.FLOAT:
                    foreach(FsmFloat fsmFloat in FsmVariables.GlobalVariables.FloatVariables)
                    {
                        varNames.Add(fsmFloat.Name);
                    }
                    break;
                case PMGloablType.GAMEOBJECT:
                    foreach(FsmGameObject fsmGameObject in FsmVariables.GlobalVariables.GameObjectVariables)
                    {
                        varNames.Add(fsmGameObject.Name);
                    }
                    break;
                case PMGloablType.STRING:
                    foreach(FsmString fsmString in FsmVariables.GlobalVariables.StringVariables)
                    {
                        varNames.Add(fsmString.Name);
                    }
                    break;
                case PMGloablType.VECTOR3:
                    foreach(FsmVector3 fsmVector3 in FsmVariables.GlobalVariables.Vector3Variables)
                    {
                        varNames.Add(fsmVector3.Name);
                    }
                    break;
            }
            // List.Sort uses the default string comparer, which is culture-sensitive, so the order
            // can differ from ordinal order.
            varNames.Sort();
            return varNames;
        }
    }
}
