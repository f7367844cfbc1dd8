// Stand-in for the Unity engine's navigation (UnityEngine.AI): there is no navigation mesh, so an
// agent walks straight toward its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasPath;

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { target = value; hasPath = true; }
        }

        public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

        void Update()
        {
            if (hasPath) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}
