// Stand-in for NData's NguiRootContext: keeps the context a view is bound to, for the host to show and click.
using UnityEngine;

public class NguiRootContext : MonoBehaviour
{
    public EZData.Context Context { get; private set; }

    public void SetContext(EZData.Context context)
    {
        Context = context;
    }
}
