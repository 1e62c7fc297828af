/*
 * Chooses, once per application domain, the provider that supplies the user-files path. The static
 * constructor reads the "FckProvider" app setting, resolves it as a type name ignoring case, and
 * instantiates it. Instance then hands out that one object, which Config asks for
 * GetUserFilesPath.
 */
using System;
using System.Web.Compilation;
using System.Configuration;

namespace MvcFckEditor.Components
{
    /// <summary>
    /// FckEditor数据调用
    /// </summary>
    public abstract class FckProvider
    {
        private static FckProvider objProvider;

        public abstract string GetUserFilesPath();

        //读取提供者
        public static FckProvider Instance()
        {
            return objProvider;
        }

        /// <summary>
        /// Singleton  单例模式
        /// </summary>
        static FckProvider()
        {
            //config提供者节点
            string strProvider = ConfigurationManager.AppSettings["FckProvider"];

            //创建提供者
            objProvider = (FckProvider)Activator.CreateInstance(CreateType(strProvider));
        }

        /// <summary>
        /// 根据TypeName创建Type
        /// </summary>
        /// <param name="TypeName"></param>
        /// <returns></returns>
        public static Type CreateType(string TypeName)
        {
            Type objType = null;
            // Any failure to resolve the name, including a missing setting, falls back to
            // DefaultFckProvider, which returns "/userfiles".
            try
            {
                //根据反射创建FckEditor构造函数
                objType = Type.GetType(TypeName, true, true);
            }
            catch
            {
                objType = Type.GetType("MvcFckEditor.Components.DefaultFckProvider, MvcFckEditor", true, true);
            }
            return objType;
        } 
    }

    class DefaultFckProvider : FckProvider
    {
        public override string  GetUserFilesPath()
        {
            return "/userfiles";
        }
    }
}
