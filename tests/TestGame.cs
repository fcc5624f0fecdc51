using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the game as a new process would: the game's static state back to its start, an empty data
/// folder, the store declining, then the example's intro scene.
/// </summary>
public static class TestGame
{
    public static string Open()
    {
        foreach (var type in typeof(EnergyManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                field.SetValue(null, field.FieldType == type ? Activator.CreateInstance(type, true)
                    : field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
        EngineHost.StorePays = false;
        var dataPath = Path.Combine(Path.GetTempPath(), "bus-game-test-" + Guid.NewGuid().ToString("N"));
        Scenes.Launch(dataPath);
        return dataPath;
    }
}
