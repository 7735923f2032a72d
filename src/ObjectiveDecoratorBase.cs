/*
 * Builds objective decorators. Create looks up the decorator class for the data's type enum in a
 * static table and adds that class as a component on the wrapped objective's GameObject. It then
 * stores the wrapped objective and data on the new component through Initialise. A decorator
 * reports the wrapped objective's UID as its own.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Logic;
using NewsSystem;

public abstract class ObjectiveDecoratorBase : Objective
{
    public enum ObjectiveDecoratorType 
    {
        DummyObjectiveDecorator,
        ObjectiveBeatWorldTourDecorator
    };

    protected Objective objectiveToDecorate;
    protected ObjectiveDecoratorData data;
    /// <summary>
    /// This table is filled once in the static constructor, and any enum value missing from it
    /// makes Create return null.
    /// </summary>
    protected static Dictionary<ObjectiveDecoratorType, Type> mapping;

    protected IGameState gs = new GameStateFacade();

    static ObjectiveDecoratorBase()
    {
        mapping = new Dictionary<ObjectiveDecoratorType, Type>
        {
            { ObjectiveDecoratorType.DummyObjectiveDecorator, typeof(DummyObjectiveDecorator) },
            { ObjectiveDecoratorType.ObjectiveBeatWorldTourDecorator, typeof(WorldTourThemeObjectiveBeatWorldTourDecorator) },
        };
    }

    protected ObjectiveDecoratorBase(){}

    public override int UID()
    {
        return objectiveToDecorate.UID();
    }

    public static ObjectiveDecoratorBase Create(Objective objectiveToDecorate, ObjectiveDecoratorData data)
    {
        GameObject gameObject = objectiveToDecorate.gameObject;

        if (mapping.ContainsKey(data.ObjectiveDecoratorTypeEnum))
        {
            Type decoratorType = mapping[data.ObjectiveDecoratorTypeEnum];
            ObjectiveDecoratorBase decoratorInstance = gameObject.AddComponent(decoratorType) as ObjectiveDecoratorBase;
            // Initialise must run right after AddComponent, because UID and the subclasses read
            // objectiveToDecorate and data, which stay null until then.
            decoratorInstance.Initialise(objectiveToDecorate, data);
            return decoratorInstance;
        }
        return null;
    }

    protected void Initialise(Objective objectiveToDecorate, ObjectiveDecoratorData data)
    {
        this.objectiveToDecorate = objectiveToDecorate;
        this.data = data;
    }
}
