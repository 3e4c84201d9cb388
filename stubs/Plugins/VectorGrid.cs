// Stand-in for the vector-grid effect (VectorGrid, VectorGridForce): visual only, nothing to compute here.
using UnityEngine;

public class VectorGrid : MonoBehaviour
{
}

public class VectorGridForce : MonoBehaviour
{
    public VectorGrid m_VectorGrid;
}
