/*
 * Shared small types: a signed tween direction, an interface that returns a component's registered
 * base type, and enums for choosing and typing audio sub-items.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    };
}

public interface IRegisteredComponent
{
    System.Type GetRegisteredComponentBaseClassType();
}

public enum AudioPickSubItemMode
{
    Disabled,
    Random,
    RandomNotSameTwice,
    Sequence,
    SequenceWithRandomStart,
    AllSimultaneously,
    TwoSimultaneously
}

public enum AudioSubItemType
{
    Clip,
    Item
}
