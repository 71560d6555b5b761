/*
 * Scenario obstacle that branches on Application.isPlaying, so it runs both in the editor and in
 * play. In play, Activate takes each prefabObjects entry from the shared object pool, parents it
 * here at the matching prefabPositions offset plus the item's own start position, and activates it
 * if collidable. CollidableDeactivation then deactivates those collidable children before the base
 * deactivation. In the editor, Update rebuilds instantiated preview children every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.InfiniteObjects
{
[ExecuteInEditMode]
public class ScenarioObject : ObstacleObject
{
    public bool showPrefabObjects=false;
    public GameObject[] prefabObjects;
    public Vector3[] prefabPositions;
    /// <summary>
    /// Section numbers this scenario may spawn in; an empty list allows every section.
    /// </summary>
    [HideInInspector]
    public List<int> sectionScenarioList;

    public ObjectType scenarioType;

    public override void Awake() {
        // Position is zeroed in both editor and play, but base setup runs only in play.
        transform.localPosition = Vector3.zero;
        if(Application.isPlaying) {
            base.Awake();
        }

    }

    public override void Init() {
        base.Init();
        // Assigned after base.Init so the configured scenarioType is the value that remains.
        objectType=scenarioType;
    }

    public override void Activate() {
        base.Activate();
        int i=0;

        if(Application.isPlaying) {
            foreach(GameObject prefab in prefabObjects) {
                InfiniteObject item=InfiniteObjectManager.instance.ObjectFromPool(prefab);
                GameObject itemInstance=item.gameObject;
                Vector3 itemStartPosition=item.GetStartPosition();
                Quaternion itemStartRotation=item.GetStartRotation();
                itemInstance.transform.parent=transform;
                itemInstance.transform.localRotation=itemStartRotation;
                // prefabPositions is indexed alongside prefabObjects, so it needs at least as many
                // entries; offset (0,0,5) plus start position (0,1,0) gives local position
                // (0,1,5).
                itemInstance.transform.localPosition=prefabPositions[i]+itemStartPosition;

                CollidableObject itemCollidable=itemInstance.GetComponent<CollidableObject>();
                if(itemCollidable!=null) {
                    itemCollidable.Activate();
                }
                i++;
            }
        }
    }

    public override void Start() {
            if(Application.isPlaying) {
            base.Start();
        }
        objectType=scenarioType;
    }

    public void Update() {
        if(!Application.isPlaying) {

        int i=0;

        // Children are collected first so destroying them does not alter the transform being
        // enumerated.
        BetterList<GameObject> children=new BetterList<GameObject>();
        foreach(Transform child in transform) {
            children.Add(child.gameObject);
        }
        foreach(GameObject child in children) {
            DestroyImmediate(child);
        }

        // With showPrefabObjects off, the editor view is left with no children at all.
        if (showPrefabObjects) {
            foreach (GameObject prefab in prefabObjects) {
                GameObject itemInstance = Instantiate(prefab) as GameObject;
                Vector3 itemStartPosition = itemInstance.transform.localPosition;
                Quaternion itemStartRotation = itemInstance.transform.localRotation;
                itemInstance.transform.parent = transform;
                itemInstance.transform.localPosition = prefabPositions[i] + itemStartPosition;
                itemInstance.transform.localRotation = itemStartRotation;
                i++;
            }
        }

        } else {
            base.Update();
        }
    }

    public bool CanSpawnInScenarioSection(int section) {
        if(sectionScenarioList.Count==0) {
            return true;
        } else {
            // With a list of {2,5}, section 5 returns true and section 3 returns false.
            return sectionScenarioList.Contains(section);
        }
    }

    public override void CollidableDeactivation() {

        // Copying children into an array keeps the loop independent of any hierarchy changes made
        // during deactivation; the base call runs after every child.
        Transform[] children=new Transform[transform.childCount];
        int i=0;
        foreach(Transform child in transform) {
            children[i]=child;
            i++;
        }
        foreach(Transform child in children) {
            CollidableObject collidable=child.gameObject.GetComponent<CollidableObject>();
            if(collidable!=null) {
                collidable.CollidableDeactivation();
            }
        }

        base.CollidableDeactivation();
    }
}
}
