using UnityEngine;

/// <summary>
/// Declares Unity's message methods protected virtual so subclasses override them instead of hiding
/// them.
/// </summary>
public abstract class MonoBehaviourBase : MonoBehaviour
{
    protected virtual void Awake() { }
    protected virtual void Enable() { }
    protected virtual void Start() { }
    protected virtual void Update() { }
    protected virtual void FixedUpdate() { }
    protected virtual void LateUpdate() { }    
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }
}
