/*
 * Sample runtime-callbacks subclass whose user-id override returns a fixed placeholder string
 * meant to be replaced with a real lookup.
 */
using TapjoyUnity;
using TapjoyUnity.Internal;

namespace TapjoyUnity
{
    // This is an example implementation.
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        public override string GetFyberUserId()
        {
            return "YOUR_OWN_FYBER_USER_ID_IMPLEMENTATION_HERE";
        }
    }
}
