// The game's Const: animator parameter hashes, state flags and fixed map ids.
using UnityEngine;

public static class Const
{
    public static readonly int ParamHash_Action = Animator.StringToHash("Action");
    public static readonly int ParamHash_Speed = Animator.StringToHash("Speed");
    public const int PST_CANT_ATTACK = 0x4;
    public const int taitanCseMapid = 1301;
}
