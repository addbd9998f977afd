using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using com.dravevik.general.serialization;
using com.dravevik.playmaker;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Saves the PlayMaker globals into numbered slots, one file per slot ("save&lt;slot&gt;.sav")
/// under Application.persistentDataPath, and reads them back.
/// </summary>
public static class CrowCountrySave
{
    /// <summary>
    /// Number of the last gameplay save. A gameplay save adds one before writing it into the slot;
    /// a gameplay load takes it from the slot.
    /// </summary>
    public static int currentSaveCount = 0;

    /// <summary>
    /// One saved global: its name, its type and its value (with the element type for an array).
    /// </summary>
    [Serializable]
    private class SavedGlobal
    {
        public string name;
        public VariableType type;
        public VariableType elementType = VariableType.Unknown;
        public object value;
    }

    //============================================================================================
    // Globals
    //============================================================================================

    /// <summary>
    /// Serialises the globals the filter includes (all of them when it is null). GameObject
    /// globals, and values that cannot be written (objects, types without a surrogate), are left
    /// out.
    /// </summary>
    public static byte[] GlobalsToBytes(PMGlobalVarFilter filter)
    {
        List<SavedGlobal> saved = new List<SavedGlobal>();
        NamedVariable[] variables = PlayMakerGlobals.Instance.Variables.GetAllNamedVariables();
        foreach (NamedVariable variable in variables)
        {
            if (variable == null || variable.VariableType == VariableType.GameObject || !IsIncluded(filter, variable.Name))
            {
                continue;
            }

            object value;
            if (TryGetSavable(variable.RawValue, out value))
            {
                SavedGlobal global = new SavedGlobal { name = variable.Name, type = variable.VariableType, value = value };
                FsmArray array = variable as FsmArray;
                if (array != null)
                {
                    global.elementType = array.ElementType;
                }
                saved.Add(global);
            }
        }
        return ToBytes(saved);
    }

    /// <summary>
    /// Decodes saved globals into a new FsmVariables, or null when the bytes don't decode. With
    /// apply, each value the filter includes (all when it is null) is put into the global of the
    /// same name and type.
    /// </summary>
    public static FsmVariables BytesToGlobals(byte[] bytes, bool apply, PMGlobalVarFilter filter)
    {
        List<SavedGlobal> saved = FromBytes(bytes) as List<SavedGlobal>;
        if (saved == null)
        {
            return null;
        }

        FsmVariables variables = ToVariables(saved);

        if (apply)
        {
            FsmVariables globals = PlayMakerGlobals.Instance.Variables;
            foreach (SavedGlobal global in saved)
            {
                if (global.type == VariableType.GameObject || !IsIncluded(filter, global.name))
                {
                    continue;
                }

                NamedVariable target = globals.FindVariable(global.name);
                if (target != null && target.VariableType == global.type)
                {
                    SetValue(target, global.value);
                }
            }
        }

        return variables;
    }

    //============================================================================================
    // Slots
    //============================================================================================

    /// <summary>
    /// Writes the slot; answers whether it was written.
    /// </summary>
    public static bool SaveToSlot(int slot, byte[] bytes, string scene, string point, bool isGameplay)
    {
        if (isGameplay)
        {
            currentSaveCount++;
        }

        CrowCountrySaveSlot saveSlot = new CrowCountrySaveSlot
        {
            globalVarsBytes = bytes,
            lastSavePointScene = scene,
            lastSavePointName = point,
            lastSaveTime = DateTime.UtcNow.ToFileTimeUtc(),
            lastSaveNumber = currentSaveCount
        };

        string path = SlotPath(slot);
        string tempPath = path + ".tmp";
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Written beside the slot first, so a failed write never leaves half a slot.
            File.WriteAllBytes(tempPath, ToBytes(saveSlot));
            File.Move(tempPath, path, true);
            return true;
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not write save slot " + slot + ": " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// The slot, or null when there is none or it can't be read. A gameplay load also takes the
    /// save count from it.
    /// </summary>
    public static CrowCountrySaveSlot LoadFromSlot(int slot, bool isGameplay)
    {
        string path = SlotPath(slot);
        if (!File.Exists(path))
        {
            return null;
        }

        byte[] bytes;
        try
        {
            bytes = File.ReadAllBytes(path);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not read save slot " + slot + ": " + e.Message);
            return null;
        }

        CrowCountrySaveSlot saveSlot = BytesToSaveSlot(bytes);
        if (saveSlot != null && isGameplay)
        {
            currentSaveCount = saveSlot.lastSaveNumber;
        }
        return saveSlot;
    }

    /// <summary>
    /// Decodes a slot as written by SaveToSlot, or null when the bytes are not one.
    /// </summary>
    public static CrowCountrySaveSlot BytesToSaveSlot(byte[] bytes)
    {
        return FromBytes(bytes) as CrowCountrySaveSlot;
    }

    /// <summary>
    /// True when the slot was there and is now gone.
    /// </summary>
    public static bool DeleteSlot(int slot)
    {
        string path = SlotPath(slot);
        if (!File.Exists(path))
        {
            return false;
        }

        try
        {
            File.Delete(path);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not delete save slot " + slot + ": " + e.Message);
        }
        return !File.Exists(path);
    }

    //============================================================================================
    // Helpers
    //============================================================================================

    private static string SlotPath(int slot)
    {
        return Path.Combine(Application.persistentDataPath, "save" + slot + ".sav");
    }

    private static bool IsIncluded(PMGlobalVarFilter filter, string name)
    {
        return filter == null || (filter.globalVars != null && filter.IsIncluded(name));
    }

    /// <summary>
    /// Plain values, strings, enums, Vector3 and Color (through the surrogates) can be written,
    /// and arrays of them (as object[]).
    /// </summary>
    private static bool TryGetSavable(object raw, out object value)
    {
        value = raw;
        if (raw == null || raw is string || raw is Vector3 || raw is Color)
        {
            return true;
        }

        Type type = raw.GetType();
        if (type.IsPrimitive || type.IsEnum)
        {
            return true;
        }

        Array array = raw as Array;
        if (array != null)
        {
            object[] values = new object[array.Length];
            for (int i = 0; i < values.Length; i++)
            {
                if (!TryGetSavable(array.GetValue(i), out values[i]))
                {
                    return false;
                }
            }
            value = values;
            return true;
        }

        return false;
    }

    private static void SetValue(NamedVariable variable, object value)
    {
        object[] values = value as object[];
        // Each variable gets its own copy of a saved array.
        variable.RawValue = values != null ? (object[]) values.Clone() : value;

        // An array's typed store (boolValues) follows its values.
        FsmArray array = variable as FsmArray;
        if (array != null)
        {
            array.SaveChanges();
        }
    }

    private static FsmVariables ToVariables(List<SavedGlobal> saved)
    {
        List<FsmBool> bools = new List<FsmBool>();
        List<FsmInt> ints = new List<FsmInt>();
        List<FsmFloat> floats = new List<FsmFloat>();
        List<FsmString> strings = new List<FsmString>();
        List<FsmVector3> vector3s = new List<FsmVector3>();
        List<FsmArray> arrays = new List<FsmArray>();

        foreach (SavedGlobal global in saved)
        {
            NamedVariable variable = null;
            switch (global.type)
            {
                case VariableType.Bool:
                    variable = Add(bools, new FsmBool(global.name));
                    break;
                case VariableType.Int:
                    variable = Add(ints, new FsmInt(global.name));
                    break;
                case VariableType.Float:
                    variable = Add(floats, new FsmFloat(global.name));
                    break;
                case VariableType.String:
                    variable = Add(strings, new FsmString(global.name));
                    break;
                case VariableType.Vector3:
                    variable = Add(vector3s, new FsmVector3(global.name));
                    break;
                case VariableType.Array:
                    variable = Add(arrays, new FsmArray(global.name) { ElementType = global.elementType });
                    break;
            }

            if (variable != null)
            {
                SetValue(variable, global.value);
            }
        }

        FsmVariables variables = new FsmVariables();
        variables.BoolVariables = bools.ToArray();
        variables.IntVariables = ints.ToArray();
        variables.FloatVariables = floats.ToArray();
        variables.StringVariables = strings.ToArray();
        variables.Vector3Variables = vector3s.ToArray();
        variables.ArrayVariables = arrays.ToArray();
        return variables;
    }

    private static T Add<T>(List<T> list, T variable)
    {
        list.Add(variable);
        return variable;
    }

    private static BinaryFormatter CreateFormatter()
    {
        StreamingContext context = new StreamingContext(StreamingContextStates.All);
        SurrogateSelector selector = new SurrogateSelector();
        selector.AddSurrogate(typeof(Vector3), context, new Vector3SerializationSurrogate());
        selector.AddSurrogate(typeof(Color), context, new ColorSerializationSurrogate());

        BinaryFormatter formatter = new BinaryFormatter();
        formatter.SurrogateSelector = selector;
        formatter.Context = context;
        return formatter;
    }

    private static byte[] ToBytes(object graph)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            CreateFormatter().Serialize(stream, graph);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// The decoded object, or null when the bytes are missing or don't decode.
    /// </summary>
    private static object FromBytes(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return null;
        }

        try
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return CreateFormatter().Deserialize(stream);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not decode save data: " + e.Message);
            return null;
        }
    }
}
