/// <summary>
/// Base for field definitions; subclasses override StartEnemies and GetFieldName, which otherwise
/// deploy nothing and return "unknown".
/// </summary>
[System.Serializable]
public class EnemyFieldDefinition : UnityEngine.MonoBehaviour {
    public EnemyFieldDefinition() {
    }
    public virtual System.Collections.IEnumerator StartEnemies(EnemyFieldManager theHost) => UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    public virtual string GetFieldName() => "unknown";
    public virtual void Main() {}
    /// <summary>
    /// Random.Range(0, 360) with ints yields whole degrees 0 to 359, and sin/cos order makes 0°
    /// point to (0, 1).
    /// </summary>
    protected virtual UnityEngine.Vector2 RandomOnUnitCircle() {
        float theAngle = UnityEngine.Random.Range(0, 360) * UnityEngine.Mathf.Deg2Rad;
        return new UnityEngine.Vector2(UnityEngine.Mathf.Sin(theAngle), UnityEngine.Mathf.Cos(theAngle));
    }
}
