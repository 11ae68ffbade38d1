// The game's moving-character class between BaseController and the monster, remote and local player controllers; everything its callers use is BaseController's.
public class MovCharacterController : BaseController
{
}
