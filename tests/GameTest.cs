using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean state: a new engine stand-in and the game's statics as at launch.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        foreach (Type type in typeof(GameController).Assembly.GetTypes())
        {
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(MonoInstance<>))
            {
                resetStatics(type.BaseType);
            }
            if (!type.ContainsGenericParameters)
            {
                resetStatics(type);
            }
        }
    }

    protected static void resetStatics(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (!f.IsLiteral && !f.IsInitOnly)
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        // Reflection does not run a static constructor twice: its code is called directly.
        if (type.TypeInitializer != null)
        {
            unsafe
            {
                ((delegate*<void>) type.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        }
    }

    /// <summary>The menu scene as the start builds it, after its first frame.</summary>
    protected static void startMenu()
    {
        MenuScene.build();
        Host.RunFrame(0.02f);
    }

    /// <summary>The menu scene on a day whose daily bonus was claimed already.</summary>
    protected static void startMenuWithoutBonus()
    {
        PlayerPrefs.SetString("nextBonusDate", DateTime.Now.AddDays(1).ToShortDateString());
        startMenu();
    }

    protected static void click(string path)
    {
        UICamera.Click(GameObject.Find(path));
        Host.RunFrame(0.02f);
    }

    protected static void press(KeyCode key)
    {
        Host.Press(key);
        Host.RunFrame(0.02f);
    }

    protected static void wait(float seconds)
    {
        for (int i = 0; i < seconds * 10; i++)
        {
            Host.RunFrame(0.1f);
        }
    }
}
