/*
 * A decorator that always reports itself disabled and does nothing on screen changes.
 */
using UnityEngine;

public class DummyObjectiveDecorator : ObjectiveDecoratorBase
{
    public DummyObjectiveDecorator() :base()
    {}

    public override eObjectiveState CompletionState()
    {
        return eObjectiveState.Disabled;
    }

    public override void ScreenHasChanged(ScreenID newScreen)
    {
    }
}
