using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace TheGame.Scripts.Agent
{
    /// <summary>A point on the ground where agents may link; locked while one is on it.</summary>
    public class RaycastNode
    {
        private readonly Vector3 point;
        public bool Nodeslocked;

        public RaycastNode(Vector3 point)
        {
            this.point = point;
        }

        public Vector3 GetPath() => point;
    }

    /// <summary>The link nodes LinkMono lays in the level.</summary>
    public static class Data
    {
        public static readonly List<RaycastNode> Nodes = new List<RaycastNode>();
    }

    public class LinkMono : MonoBehaviour
    {
        public float lenght;
        public float width;
        public float stepLenght;

        /// <summary>The link nodes are laid when the object wakes in the level.</summary>
        private void Awake()
        {
            CreateLinks();
        }

        private void CreateLinks()
        {
            Data.Nodes.Clear();

            Vector3 initPos = transform.position;
            Vector3 lookpos = initPos;

            while ((transform.position - initPos).magnitude <= lenght)
            {
                if (Physics.Raycast(
                        transform.position + transform.forward * width +
                        transform.up * 10f, Vector3.down, out RaycastHit pHit,
                        50f))
                {
                    Data.Nodes.Add(new RaycastNode(pHit.point));
                }

                if (Physics.Raycast(
                        transform.position + (-transform.forward) * width +
                        transform.up * 10f, Vector3.down, out RaycastHit sHit,
                        50f))
                {
                    Data.Nodes.Add(new RaycastNode(sHit.point));
                }

                lookpos = transform.position + (lookpos - transform.position) +
                          transform.forward * stepLenght;
                transform.LookAt(lookpos);
                transform.position += transform.forward * stepLenght;
            }
        }

        private void OnDrawGizmos()
        {
#if UNITY_EDITOR
            Handles.color = Color.green;
            for (int i = 0; i < Data.Nodes.Count; i++)
            {
                for (int j = 0; j < Data.Nodes.Count; j++)
                {
                    if (Vector3.Distance(Data.Nodes[i].GetPath(),
                            Data.Nodes[j].GetPath()) <= 2.6f)
                    {
                        Gizmos.color = ((Data.Nodes[i].Nodeslocked ||
                                         Data.Nodes[j].Nodeslocked) &&
                                        Application.isPlaying)
                            ? Color.red
                            : Color.green;
                        Gizmos.DrawLine(Data.Nodes[i].GetPath(),
                            Data.Nodes[j].GetPath());
                        Handles.ArrowHandleCap(0,
                            (Data.Nodes[i].GetPath() + Data.Nodes[j].GetPath()) *
                            .5f,
                            (Data.Nodes[j].GetPath() - Data.Nodes[i].GetPath())
                            .normalized.TryParseToUnityQua() * Quaternion.Euler(90,
                                0, 0), .25f, EventType.Repaint);
                    }
                }
            }

            for (int i = 0; i < Data.Nodes.Count; i++)
            {
                if (Application.isPlaying)
                {
                    Gizmos.color = Data.Nodes[i].Nodeslocked
                        ? Color.red
                        : Color.green;
                }
                else
                {
                    Gizmos.color = Color.green;
                }

                Gizmos.DrawSphere(Data.Nodes[i].GetPath().Transform() +
                                  Vector3.up * .25f, .35f);
            }
#endif
        }
    }
}
