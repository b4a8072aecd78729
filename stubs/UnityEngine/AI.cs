// Stand-in for UnityEngine.AI's NavMeshAgent (the engine is not available here): walks straight to the destination
// on the x/z plane at its speed, with no obstacles.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        bool stopped;
        Vector3 dest;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8;
        public float stoppingDistance { get; set; }
        public bool hasPath { get; private set; }
        public float remainingDistance
        {
            get { if (!hasPath) return 0; var p = transform.position; return new Vector2(dest.x - p.x, dest.z - p.z).magnitude; }
        }

        public bool isStopped
        {
            get { Check("isStopped"); return stopped; }
            set { if (Check("isStopped")) stopped = value; }
        }

        // Unity logs (and does not throw) when a disabled agent is used.
        bool Check(string what)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + what + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Check("SetDestination")) return false;
            dest = target; hasPath = true;
            return true;
        }
        public void ResetPath() { if (Check("ResetPath")) hasPath = false; }

        internal override void EngineOn(bool on) { if (!on) hasPath = false; }
        internal override void Cloned() => hasPath = false;

        /// <summary>
        /// Moves at full speed from the first step and walks onto the exact destination, ignoring
        /// acceleration and stoppingDistance, whereas Unity's agent speeds up, brakes and halts
        /// within stoppingDistance.
        /// </summary>
        internal void Move(float dt)
        {
            if (!running || !hasPath || stopped) return;
            var p = transform.position;
            var d = new Vector3(dest.x - p.x, 0, dest.z - p.z);
            float dist = d.magnitude, step = speed * dt;
            if (dist <= step) { p.x = dest.x; p.z = dest.z; }
            else p += d / dist * step;
            if (dist > 1e-4f) transform.rotation = Quaternion.LookRotation(d);
            transform.position = p;
        }
    }
}
