/// <summary>
/// Moves the attached object steadily along its own forward axis every frame.
/// </summary>
[System.Serializable]
public class barrel : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Scaling by deltaTime gives 2 units per second regardless of frame rate.
        this.transform.Translate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 2);
    }
}
