// Stand-in for the SharpGL renderer (SharpGL.WinForms' SceneControl and SharpGL.SceneGraph), which
// is not available here. It keeps the scene tree, the camera and the arc-ball state the client
// sets, and on paint hands an OpenGL object to every IRenderable element of the scene, but it
// draws nothing: the OpenGL calls are empty. Only the types and members the client calls exist.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Core;

namespace SharpGL
{
    /// <summary>The GL calls the client makes; none of them draws.</summary>
    public class OpenGL
    {
        public const uint GL_POINTS = 0x0000;
        public const uint GL_LIGHTING = 0x0B50;

        public void PushAttrib(uint mask) { }
        public void PopAttrib() { }
        public void Disable(uint cap) { }
        public void PointSize(float size) { }
        public void Begin(uint mode) { }
        public void End() { }
        public void Color(byte red, byte green, byte blue) { }
        public void Vertex(float x, float y, float z) { }
    }

    /// <summary>A control holding a Scene; raises OpenGLInitialized once it has a handle and renders the scene on paint.</summary>
    public class SceneControl : Control, System.ComponentModel.ISupportInitialize
    {
        private readonly OpenGL gl = new OpenGL();

        public SceneControl()
        {
            Scene = new Scene();
        }

        public Scene Scene { get; set; }

        public event EventHandler OpenGLInitialized;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OpenGLInitialized?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit() { }

        // The designer's EndInit gives the control its handle (and so OpenGLInitialized) even on a tab not shown yet.
        public void EndInit()
        {
            if (!IsHandleCreated)
                CreateHandle();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RenderElement(Scene.SceneContainer);
        }

        private void RenderElement(SceneElement element)
        {
            if (element is IRenderable renderable)
                renderable.Render(gl, RenderMode.Render);
            foreach (SceneElement child in element.Children.ToArray())
                RenderElement(child);
        }
    }
}

namespace SharpGL.SceneGraph
{
    public struct Vertex
    {
        public Vertex(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }

    public class Scene
    {
        public SceneElement SceneContainer { get; } = new SceneElement();
        public Cameras.LookAtCamera CurrentCamera { get; set; } = new Cameras.LookAtCamera();
        public bool RenderBoundingVolumes { get; set; }
    }
}

namespace SharpGL.SceneGraph.Core
{
    public enum RenderMode { Render }

    public interface IRenderable
    {
        void Render(OpenGL gl, RenderMode renderMode);
    }

    /// <summary>A node of the scene tree.</summary>
    public class SceneElement
    {
        public List<SceneElement> Children { get; } = new List<SceneElement>();

        public void AddChild(SceneElement child) { Children.Add(child); }
    }

    /// <summary>The arc-ball the mouse turns; with nothing drawn it only keeps its settings and how far it was turned.</summary>
    public class ArcBall
    {
        private double translateX, translateY, translateZ;
        private float boundsWidth, boundsHeight;

        public float Scale { get; set; } = 1.0f;

        public void SetTranslate(double x, double y, double z) { translateX = x; translateY = y; translateZ = z; }
        public void SetBounds(float width, float height) { boundsWidth = width; boundsHeight = height; }
        private int lastX, lastY;
        private bool dragging;
        private double turnX, turnY;   // how far the drags have turned the ball, in pixels of mouse travel

        public void MouseDown(int x, int y) { lastX = x; lastY = y; dragging = true; }
        public void MouseMove(int x, int y)
        {
            if (!dragging) return;
            turnY += x - lastX;
            turnX += y - lastY;
            lastX = x; lastY = y;
        }
        public void MouseUp(int x, int y) { MouseMove(x, y); dragging = false; }
    }
}

namespace SharpGL.SceneGraph.Cameras
{
    public class LookAtCamera
    {
        public double Near { get; set; }
        public double Far { get; set; }
        public Vertex Position { get; set; }
        public Vertex Target { get; set; }
        public Vertex UpVector { get; set; }
    }
}

namespace SharpGL.SceneGraph.Effects
{
    /// <summary>An arc-ball rotation attached to a folder, started from a camera pose.</summary>
    public class ArcBallEffect
    {
        public ArcBallEffect(double positionX, double positionY, double positionZ,
            double targetX, double targetY, double targetZ,
            double upX, double upY, double upZ)
        {
            ArcBall = new ArcBall();
        }

        public ArcBall ArcBall { get; }
    }
}

namespace SharpGL.SceneGraph.Primitives
{
    public class Folder : SceneElement
    {
        public string Name { get; set; }
        private readonly List<Effects.ArcBallEffect> effects = new List<Effects.ArcBallEffect>();

        public void AddEffect(Effects.ArcBallEffect effect) { effects.Add(effect); }
    }
}
