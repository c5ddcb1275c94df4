/*
 * Stateless helpers over transforms, renderers and lists; no call keeps anything between calls.
 */
using System.Collections.Generic;
using MISANOR.OneClickCarCreator;
using UnityEngine;
using UnityEngine.Rendering;

namespace ZENVOVIK {
    public static class BasicFunctions
    {
        #region Methods
        public static Transform GetTransformInChildsByName(Transform t, string name)
        {
            // The search checks t itself first, then goes depth-first in child order, so the first
            // match in that order wins and null comes back when there is none.
            if (t.name == name)
            {
                return t;
            }
            foreach (Transform child in t)
            {
                Transform found = BasicFunctions.GetTransformInChildsByName(child, name);
                if (found)
                {
                    return found;
                }
            }
            return null;
        }
        public static void DisableAllShadowsForThisTransform(Transform t)
        {
            // This covers the renderers on t itself as well as those on all its children.
            foreach (Renderer renderer in t.GetComponentsInChildren<Renderer>())
            {
                renderer.receiveShadows = false;
                renderer.shadowCastingMode = ShadowCastingMode.Off;
            }
        }
        public static GameObject CreateContainerIfNotExists(string name)
        {
            // The lookup by name comes first, so repeated calls with one name share a single
            // object.
            GameObject container = GameObject.Find(name);
            if (!container)
            {
                container = new GameObject(name);
            }
            return container;
        }
        public static CarController GetParentCarController(Transform t)
        {
            // The walk starts at t itself and climbs through the parents; the first CarController
            // found is returned, and null when no ancestor has one.
            for (; t; t = t.parent)
            {
                CarController carController = t.GetComponent<CarController>();
                if (carController)
                {
                    return carController;
                }
            }
            return null;
        }
        public static void Shuffle<T>(List<T> list)
        {
            for (int actual = list.Count - 1; actual > 0; actual--)
            {
                // Fisher–Yates: the integer Range excludes its upper bound, so actual + 1 lets an
                // item stay in place, and lists of 0 or 1 items are left unchanged.
                int other = Random.Range(0, actual + 1);
                T aux = list[actual];
                list[actual] = list[other];
                list[other] = aux;
            }
        }
        #endregion
    }
}
