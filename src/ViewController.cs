/*
 * Knows the view being shown (game, hub, menu, win or escape) and shows new views over it.
 */
using UnityEngine;

namespace Assets.UI
{
    public class ViewController : MonoBehaviour
    {
        [System.Serializable]
        public class View
        {
            public ViewType viewType;
        }

        public static ViewController _instance;
        public View currentView;

        public static ViewController instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("ViewController").AddComponent<ViewController>();
                }
                return _instance;
            }
        }

        // Shows a view over the current one; the views shown before it are kept in order.
        public System.Collections.Generic.List<View> _views = new System.Collections.Generic.List<View>();

        public void PushView(ViewType viewType)
        {
            if (currentView != null) _views.Add(currentView);
            currentView = new View { viewType = viewType };
        }

        public void PushViewAndWait(ViewType viewType)
        {
            PushView(viewType);
        }
    }
}
