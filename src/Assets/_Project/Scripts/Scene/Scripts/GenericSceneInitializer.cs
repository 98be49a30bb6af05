/*
 * Raises a static OnEnter event at Start, passing the initializer as its concrete type.
 */
using System;
using UnityEngine;

public abstract class GenericSceneInitializer<InitializerType, DirectorInterface, ManagerType> : MonoBehaviour
    where InitializerType : GenericSceneInitializer<InitializerType, DirectorInterface, ManagerType>
{
    /// <summary>
    /// The no-op default lets the event be invoked with no subscribers. Each closed generic type
    /// has its own event.
    /// </summary>
    public static Action<InitializerType> OnEnter = (InitializerType a) => { };

    [SerializeField] protected ManagerType manager;

    private void Start()
    {
        OnEnter((InitializerType)this);
    }
}
