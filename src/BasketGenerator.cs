using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace Beldator.PlayIt
{
public class BasketGenerator : GeneratorBase<BasketGameHandler, BasketEntity>
{
    /* public and internal (serialized) members */
    [SerializeField] public Vector2 waitIntervalMinMax;

    protected virtual void Start()
    {
        handler.onGameStarted += this.StartGame;
    }

    public void StartGame()
    {
        GenerateLevel();
    }

    protected override void GenerateLevel()
    {
        StartCoroutine(LevelGeneration());
    }

    protected IEnumerator LevelGeneration()
    {
        // select entities for generation
        List<BasketEntity> generationList = new List<BasketEntity>();
        // With 8 prefabs and maxTypesForGeneration 5, three random types are dropped.
        int maxTypes = Mathf.Min(prefabs.Count, handler.maxTypesForGeneration);
        List<BasketEntity> genPrefabs = new List<BasketEntity>();
        genPrefabs.AddRange(prefabs);
        // remove types until only max types are left
        int toRemove = prefabs.Count - maxTypes;
        while (toRemove > 0)
        {
            genPrefabs.RemoveAt(randomizer.Next(0, genPrefabs.Count));
            toRemove--;
        }
        
        List<BasketEntity> initPrefabs = new List<BasketEntity>();
        // A copy, because genPrefabs can shrink below under oneOfTypeOnly.
        initPrefabs.AddRange(genPrefabs);
        handler.PrefabEntities = initPrefabs;
        // instantiate selected entities for actual level
        for (int i = 0; i < handler.NumEntities; i++)
        {
            int index = randomizer.Next(0, genPrefabs.Count);
            // since entities are in same local coordinate system like generator, they keep the prefab's local position once parented below
            var ent = Instantiate(genPrefabs[index], genPrefabs[index].transform.localPosition, Quaternion.identity);
            ent.onThresholdReached += handler.StepGame;
            // optionally adapt speed (fast/normal mode)
            ent.moveSpeed *= handler.SpeedMult;
            ent.transform.SetParent(this.transform, false);
            ent.gameObject.SetActive(true);
            // The prefab, not the instance, is recorded, so it compares equal to the panel
            // entities the player picks.
            generationList.Add(genPrefabs[index]);
            handler.ItemWasGenerated(ent);
            // Each type is used at most once. NumEntities must then not exceed the selected types,
            // or genPrefabs runs empty.
            if (handler.oneOfTypeOnly)
            {
                // remove generated entity to dedicate it
                genPrefabs.Remove(genPrefabs[index]);                    
            }
            // wait until next spawn
            yield return new WaitForSeconds(Random.Range(waitIntervalMinMax.x, waitIntervalMinMax.y));
        }
        // Set only after the final wait.
        handler.GeneratedEntities = generationList;
    }
}
}
