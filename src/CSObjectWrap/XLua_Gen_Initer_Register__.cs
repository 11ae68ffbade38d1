/*
 * Adds one initializer to XLua.LuaEnv that gives each environment's translator a wrap loader for
 * nine listed types.
 */
using System;

namespace CSObjectWrap
{
    public class XLua_Gen_Initer_Register__
    {
        
        /// <summary>
        /// Runs at most once, on first use of this class, so nothing is added unless that use
        /// happens.
        /// </summary>
        static XLua_Gen_Initer_Register__()
        {
            // The luaenv argument goes unused; only the translator is needed.
            XLua.LuaEnv.AddIniter((luaenv, translator) => {
                translator.DelayWrapLoader(typeof(UnityEngine.GameObject), UnityEngineGameObjectWrap.__Register);
				
				
				// This entry covers only the closed type Dictionary<String, Int32>, not other type
				// arguments.
				translator.DelayWrapLoader(typeof(System.Collections.Generic.Dictionary<System.String, System.Int32>), SystemCollectionsGenericDictionary_2SystemStringSystemInt32Wrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(UnityEngine.Debug), UnityEngineDebugWrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(UIDrawCall), UIDrawCallWrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(UIInput), UIInputWrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(UIWidget), UIWidgetWrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(MediaPlayerCtrl), MediaPlayerCtrlWrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(ForgePanel), ForgePanelWrap.__Register);
				
				
				translator.DelayWrapLoader(typeof(ComposePanel), ComposePanelWrap.__Register);
				
				
            });
        }
    }
}
