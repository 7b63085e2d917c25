using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty engine, with what the scripts print kept in Output.
/// </summary>
public class SceneTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public SceneTest()
    {
        Engine.Reset();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(0.02f);
        }
    }
}
