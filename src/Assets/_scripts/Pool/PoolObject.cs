/*
 * Pooled game object that, on Awake, caches its own and every child GameObject and Renderer and
 * switches them all off, then toggles them together as the pool spawns and despawns it. Coin-type
 * objects also chase a target, set directly or by touching the magnet collider, until despawn
 * clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    public PoolType poolType;

    public Transform target;

    /// <summary>
    /// Filled once in Awake from GetComponentsInChildren, which includes this object itself and by
    /// default skips children already inactive at that moment, so those are never toggled.
    /// </summary>
    List<GameObject> gameObjectList;
    List<Renderer> renderObjectList;
    bool isSpawned;

    private void Awake()
    {
        target = null;

        gameObjectList = new List<GameObject>();
        renderObjectList = new List<Renderer>();
        SetObjectList();

        //Set the object as not active at this point
        SetObjectActive( false );
    }

    public void SetTarget( Transform trgt )
    {
        target = trgt;
    }

    void Update()
    {
        if ( poolType == PoolType.Coin )
        {
            if ( target )
            {
                // Moves at most 1.5 units per frame, not scaled by deltaTime, toward a point one
                // unit above and half a unit forward of the target; Update runs only while the
                // object is active.
                this.transform.position = Vector3.MoveTowards( this.transform.position, target.transform.position + Vector3.up + ( Vector3.forward / 2 ), 1.5f );
            }
        }
    }

    void OnTriggerEnter( Collider other )
    {
        if ( poolType == PoolType.Coin )
        {
            // Touching the magnet collider locks the coin onto the player until OnDespawn clears
            // the target.
            if ( other.gameObject.tag == GameController.ReturnStringFromTag( GameTagObject.Special_Magnet_Collider ) )
            {
                target = GameController.ReturnGameObjectFromTag( GameTagObject.Player ).transform;
            }
        }
    }

    void SetObjectList()
    {
        gameObjectList.Clear();
        renderObjectList.Clear();

        foreach ( Transform t in this.transform.GetComponentsInChildren<Transform>()  )
        {
            gameObjectList.Add( t.gameObject );
        }

        foreach ( GameObject go in gameObjectList )
        {
            foreach ( Renderer r in go.GetComponents<Renderer>() )
            {
                renderObjectList.Add( r );
            }
        }
    }

    void SetObjectActive( bool active )
    {
        foreach ( GameObject go in gameObjectList )
        {
            go.SetActive( active );
        }

        foreach ( Renderer r in renderObjectList )
        {
            r.enabled = active;
        }
    }

    public void Despawn()
    {
        PoolController.Despawn( this.gameObject );
    }

    //callback to reinitialize the vars when spawning
    public void OnSpawn()
    {
        // The isSpawned flag makes a repeated OnSpawn or OnDespawn a no-op, so each toggles state
        // only once per cycle.
        if ( isSpawned )
            return;

        isSpawned = true;

        SetObjectActive( true );
    }

    //callback for cleanUp when despawning
    public void OnDespawn()
    {
        if ( !isSpawned )
            return;

        if ( target != null )
        {
            target = null;
        }

        isSpawned = false;

        SetObjectActive( false );

        // Hidden objects are parked at the world origin, and OnSpawn does not move them, so the
        // spawner has to set a position.
        this.gameObject.transform.position = Vector3.zero;
    }
}
