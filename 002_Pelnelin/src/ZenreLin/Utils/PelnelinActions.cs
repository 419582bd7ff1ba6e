/*
 * Generic delegates that return R and take zero, one or two parameters.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace ZenreLin.Utils
{
    public static class PelnelinActions
    {
        public delegate R PelnelinAction<R>();
        public delegate R PelnelinAction<R, P>(P p);

        public delegate R PelnelinAction<R, P, PP>(P p, PP pp);
    }
}
