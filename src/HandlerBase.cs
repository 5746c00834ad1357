/*
 * Base for step handlers: GameStep enables Collider on Begin and polls IsComplete before
 * advancing.
 */
using UnityEngine;

public abstract class HandlerBase : MonoBehaviour
{
    public Collider2D Collider;
    public abstract bool IsComplete { get; }
}
