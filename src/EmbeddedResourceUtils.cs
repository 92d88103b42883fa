/*
 * Reads a named manifest resource as UTF-8 text. It returns null when no resource has that name,
 * and an empty string when reading throws.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    public class EmbeddedResourceUtils
    {

        /// <summary>
        /// 读取嵌入资源
        /// </summary>
        /// <param name="resourceKey">资源全称</param>
        /// <returns></returns>
        public static string GetFileResoucre(string resourceKey)
        {
            try
            {
                // The resource is looked up in the assembly of the method that called
                // GetFileResoucre, not necessarily the assembly that declares this class.
                Assembly myAssembly = Assembly.GetCallingAssembly();
                Stream myStream = myAssembly.GetManifestResourceStream(resourceKey);
                if(myStream==null)
                {
                    return null;
                }
                using (StreamReader sr = new StreamReader(myStream, Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("get rersource is error.{0},stack:{1}", e.Message, e.ToString());
                // An empty string here, unlike the null above, marks a read failure rather than a
                // missing resource.
                return string.Empty;
            }
        }
    }
}
