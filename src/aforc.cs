public class aforc : UnityEngine.MonoBehaviour {
    public float thrust;
    public float hoverForce;
    public virtual void Start() {
    }
    public virtual void Update() {
    }
    public virtual void FixedUpdate() {
        // Each physics step accelerates the body along world forward by hoverForce; Acceleration
        // mode ignores the body's mass.
        this.rigidbody.AddForce(UnityEngine.Vector3.forward * hoverForce, UnityEngine.ForceMode.Acceleration);
    }
    public virtual void Main() {
    }
}
