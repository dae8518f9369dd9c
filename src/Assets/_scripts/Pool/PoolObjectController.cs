/*
 * Per-type object pool kept as a stack of inactive instances parented under a named container
 * object. Init must run first to build the container and pre-create initialAlloc instances. After
 * that, Spawn pops an instance, growing the stack by blockAlloc when it is empty, and calls its
 * PoolObject.OnSpawn, while Despawn calls OnDespawn and pushes the instance back. SpawnCount
 * tracks how many instances are out.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolObjectController 
{
    Stack<GameObject> Pool;
    List<GameObject> PoolAllocatedList;

    public int initialAlloc;
    public int blockAlloc;
    public PoolType poolType;

    Transform poolParentObject;

    /// <summary>
    /// Incremented on each Pop and decremented on each Push, clamped so extra pushes leave it at 0.
    /// </summary>
    int SpawnCount;

    /// <summary>
    /// Relies on poolType, initialAlloc and blockAlloc being set beforehand and on a GameObject
    /// tagged as the pool container existing in the scene.
    /// </summary>
    public void Init()
    {
        GameObject poolPath           = GameController.ReturnGameObjectFromTag( GameTagObject.PoolContainer );
        GameObject poolParentPath     = new GameObject();

        poolParentPath.transform.parent = poolPath.transform;
        poolParentPath.name             = "Pool - " + poolType.ToString();

        poolParentObject = poolParentPath.transform;

        Pool = new Stack<GameObject>( initialAlloc );

        AllocBlocks( initialAlloc );
    }

    public Transform GetParent()
    {
        return poolParentObject;
    }

    void AllocBlocks( int allocNum )
    {
        // The prefab is loaded from Resources again on every call; a type missing from the switch
        // yields null.
        GameObject fab = ReturnPoolPrefabObject( poolType );

        for ( int i = 0; i < allocNum; i++ )
        {
            GameObject go = Component.Instantiate( fab ) as GameObject;
            // Instantiate names the copy after the prefab plus "(Clone)", and the index within
            // this block is appended, so numbering restarts at 0 for each new block and names can
            // repeat.
            go.name = go.name + i.ToString();

            go.transform.parent = poolParentObject;

            //CPU
            go.SetActive( false );

            Pool.Push( go );
        }
    }

    public static GameObject ReturnPoolPrefabObject( PoolType type )
    {
        GameObject fab = null;

        switch ( type )
        {
            case PoolType.Coin          :
            {
                fab = ( GameObject )Resources.Load( "moeda" );

                break;
            }
            case PoolType.ManWall       :
            {
                fab = ( GameObject )Resources.Load( "barreira_futebol" );
                break;
            }
            case PoolType.Barrier_JumpOver:
            {
                fab = ( GameObject )Resources.Load( "barreira_jumpover" );
                break;
            }
            case PoolType.Barrier_SlideJump:
            {
                fab = ( GameObject )Resources.Load( "barreira_jumpslide" );
                break;
            }
            case PoolType.Barrier_SlideUnder:
            {
                fab = ( GameObject )Resources.Load( "barreira_slideunder" );
                break;
            }
            case PoolType.Ambulance:
            {
                fab = ( GameObject )Resources.Load( "ambulancia" );
                break;
            }
            case PoolType.GolfCart:
            {
                fab = ( GameObject )Resources.Load( "carrinho_maca" );
                break;
            }
            case PoolType.Container:
            {
                fab = ( GameObject )Resources.Load( "container" );
                break;
            }
            case PoolType.ContainerRamp:
            {
                fab = ( GameObject )Resources.Load( "container_rampa" );
                break;
            }
            case PoolType.Ball:
            {
                fab = ( GameObject )Resources.Load( "bola" );
                break;
            }
        }

        return fab;
    }

    public void ReclamePool()
    {
    }

    public GameObject Pop()
    {
        if ( Pool.Count > 0 )
        {
            SpawnCount++;

            return Pool.Pop();
        }

        // On an empty pool this grows the stack by blockAlloc and retries, relying on blockAlloc
        // being at least 1 for the retry to find an object.
        AllocBlocks( blockAlloc );

        return Pop();
    }

    public void Push( GameObject go )
    {
        SpawnCount = Mathf.Max( SpawnCount - 1, 0 );

        Pool.Push( go );
    }

    public GameObject Spawn()
    {
        GameObject go = Pop();

        if ( go != null )
        {
            PoolObject po = go.GetComponent<PoolObject>();
            po.OnSpawn();
        }

        return go;
    }

    public void Despawn( GameObject go )
    {
        PoolObject po = go.GetComponent<PoolObject>();

        // Skips objects without a PoolObject, objects of another pool type, and objects already in
        // the stack, so despawning the same object twice pushes it only once; Contains scans the
        // whole stack.
        if ( po == null || po.poolType != this.poolType || Pool.Contains( go ) )
        {
            return;
        }

        po.OnDespawn();

        Push( go );
    }
}
