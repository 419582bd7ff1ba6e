/*
 * A serializable request with nothing of its own beyond BaseData, obtained through Create because
 * the constructor is private.
 */
using System;
using ElephantSDK.Model;

namespace ElephantSDK
{
    [Serializable]
    public class IapStatusRequest : BaseData
    {
        private IapStatusRequest()
        {

        }
        public static IapStatusRequest Create()
        {
            return new IapStatusRequest();
        }
    }
}
