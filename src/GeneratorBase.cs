using UnityEngine;
using System.Collections.Generic;

namespace Beldator.PlayIt
{
/// <summary>
/// Generates a level's entities from prefabs for a handler.
/// </summary>
public abstract class GeneratorBase<THandler, TEntity> : MonoBehaviour
    where THandler : GameHandlerBase
    where TEntity : MonoBehaviour
{
    [SerializeField] public THandler handler;

    [SerializeField] public List<TEntity> prefabs = new List<TEntity>();

    protected System.Random randomizer = new System.Random();

    protected abstract void GenerateLevel();
}
}
