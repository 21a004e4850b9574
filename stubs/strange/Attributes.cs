// Replaces StrangeIoC's injection attributes (written from the game's calls). They sit in the
// global namespace because the game tags properties with [Inject] without importing strange.
using System;

/// <summary>Marks a public property to be set by the injector, by its type and optional name.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
    public Inject()
    {
    }

    public Inject(object name)
    {
        this.name = name;
    }

    public object name { get; set; }
}

/// <summary>Marks a method the injector calls after all injected properties are set.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}

/// <summary>Declared for the game's tagging only; nothing calls the tagged methods.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class Deconstruct : Attribute
{
}
