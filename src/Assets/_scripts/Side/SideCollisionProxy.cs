/*
 * Trigger proxy for one side of the character: entering a collider tagged Wall reports
 * SideCollision with this proxy's side and true to CharController, while other tags and every
 * trigger exit have no effect.
 */
using UnityEngine;

public class SideCollisionProxy : MonoBehaviour
{
    public CollisionSide side;

    public void OnTriggerEnter( Collider other )
    {
        GameTagObject tag = GameController.ReturnTagFromString( other.gameObject.tag );

        switch ( tag )
        {
            case GameTagObject.Wall :
            {
                Singleton<CharController>.Instance.SideCollision( side, true );
                break;
            }
        }
    }

    public void OnTriggerExit( Collider other )
    {
        GameTagObject tag = GameController.ReturnTagFromString( other.gameObject.tag );

        switch ( tag )
        {
            case GameTagObject.Wall :
            {
                break;
            }
        }
    }
}
