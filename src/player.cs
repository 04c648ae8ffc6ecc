using System.Runtime.CompilerServices;
using UnityEngine;

public class player : MonoBehaviour
{
    public Animator anim;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        
    }
}
