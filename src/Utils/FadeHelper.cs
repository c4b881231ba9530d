/*
 * Draws a black quad after the camera renders and fades its alpha over time, raising
 * onFadeCompleteEvent when a fade started by StartFade reaches its target. StartFade records the
 * start alpha, target, speed and start time; Update interpolates linearly toward the target each
 * frame, and OnPostRender, which Unity calls on camera components, draws the quad while alpha is
 * above zero. Setting Alpha or calling StopFade jumps straight to the target and suppresses the
 * completion event.
 */
using UnityEngine;

namespace Utils {
    public class FadeHelper : MonoBehaviour {
        public delegate void OnFadeComplete();
        public event OnFadeComplete onFadeCompleteEvent = delegate { };

        private const string MATERIAL_NAME = "fade_material";
        public float Alpha {
            get {
                return currentAlpha;
            }
            set {
                StopFade();
                currentAlpha = value;
                destAlpha = value;
            }
        }

        private Material material;

        private Mesh mesh;

        private float startTime;
        private float srcAlpha;
        private float destAlpha;
        private float currentAlpha;
        private float speed;

        private bool sendEvent;

        protected void Awake() {
            mesh = new Mesh();
            // The quad spans -100 to 100 on x and y at the origin, built as two triangles sharing
            // the 0 to 2 diagonal.
            mesh.vertices = new Vector3[] {
                new Vector3(-100.0f, -100.0f),
                new Vector3(-100.0f, 100.0f ),
                new Vector3(100.0f , 100.0f ),
                new Vector3(100.0f , -100.0f)
            };
            mesh.triangles = new int[] {
                0, 1, 2,
                0, 3, 2
            };
            // The material must exist under this name in a Resources folder, since OnPostRender
            // sets its colour directly.
            material = Resources.Load<Material>(MATERIAL_NAME);
        }

        protected void Update() {
            if (currentAlpha != destAlpha) {
                // t grows by speed per second from 0; for example, speed 2 gives t = 1 half a
                // second after StartFade.
                float t = (Time.time - startTime) * speed;
                currentAlpha = Easing.Linear(srcAlpha, destAlpha, t);
            } else if(sendEvent){
                sendEvent = false;
                onFadeCompleteEvent();
            }
        }

        protected void OnPostRender() {
            if (currentAlpha > 0.0f) {
                material.SetColor("_Color", new Color(0.0f, 0.0f, 0.0f, currentAlpha));
                material.SetPass(0);
                Graphics.DrawMeshNow(mesh, Vector3.zero, Quaternion.identity);
            }
        }

        public void StartFade(float destAlpha, float speed) {
            srcAlpha = currentAlpha;
            this.destAlpha = destAlpha;
            this.speed = speed;
            startTime = Time.time;
            currentAlpha = srcAlpha;
            sendEvent = true;
            Debug.Log(currentAlpha);
        }

        public void StopFade() {
            currentAlpha = destAlpha;
            sendEvent = false;
        }
    }
}
