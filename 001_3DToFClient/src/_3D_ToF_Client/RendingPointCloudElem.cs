/*
 * Holds one frame of point-cloud coordinates with per-point colors and draws it as OpenGL points
 * in a SharpGL scene. The constructor fills a flat grid at depth 20. updatePointClouds copies x
 * and y from each new frame, turns z into colors through the shared utility, and zeroes z at or
 * above the low-amplitude threshold. Render then walks the same grid row by row, pairing each
 * point with three color bytes.
 */
using System;
using System.Drawing;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Core;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    class RendingPointCloudElem : SceneElement, IRenderable
    {

        const float scale_d = 40f;
        const float scale = 1.0f;

        /// <summary>
        /// These sizes are static and shared by every instance; the constructor and each update
        /// overwrite them. The arrays below take their sizes from whatever values are current when
        /// an instance is created.
        /// </summary>
        static int x_size = SharedObjects.width;
        static int y_size = SharedObjects.height;
        /// <summary>
        /// Sized at twice each dimension.
        /// </summary>
        float[,,] xyzdata = new float[x_size*2, y_size*2, 3];  //x, y, z
        Color[] RedToBluecolor = new Color[x_size * y_size * 2];
        /// <summary>
        /// Render reads three bytes per point, so only the first 3·x_size·y_size bytes are used.
        /// </summary>
        Byte[] ColorValue = new Byte[x_size * y_size * 5 * 4];
        Utils.Util util = Utils.Util.getInstance();

        public RendingPointCloudElem(int width, int height)
        {
            x_size = width;
            y_size = height;
            for (int y = 0; y < y_size; y++)
            {
                for (int x = 0; x < x_size; x++)
                {
                    xyzdata[x, y, 0] = x * scale;
                    xyzdata[x, y, 1] = y * scale;
                    xyzdata[x, y, 2] = 20.0f;
                }
            }
        }

        public void updatePointClouds(float[,,] newData, int width, int height)
        {
            x_size = width;
            y_size = height;
            int[] distance = new int[x_size * y_size];

            for (int y = 0; y < y_size; y++)
            {
                for (int x = 0; x < x_size; x++)
                {

                    xyzdata[x, y, 0] = newData[x, y, 0] * scale;
                    xyzdata[x, y, 1] = newData[x, y, 1] * scale;
                    // The distance is taken before the threshold below, so points zeroed there are
                    // still colored from their raw value.
                    distance[y * x_size + x] = (int)newData[x, y, 2];

                    // This also writes the zero back into the caller's array.
                    if (newData[x, y, 2] >= SharedObjects.LOW_AMPLITUDE)
                        newData[x, y, 2] = 0.0f;
                    xyzdata[x, y, 2] = newData[x, y, 2];
                }
            }

            // distance is row-major (index y*x_size+x), which is the order Render reads colors in.
            util.DistanceToColor(distance, ColorValue,1);
        }

        /// <summary>
        /// 绘制点云
        /// </summary>
        /// <param name="gl"></param>
        /// <param name="renderMode"></param>
        public void Render(OpenGL gl, RenderMode renderMode)
        {
            /*-----------------------------
             * Push the attributes of the scene. This will be use here to disable lighting.
             */
            gl.PushAttrib(8453u);

            /*----------------------------
            * Disable lighting.
            */
            gl.Disable(OpenGL.GL_LIGHTING);

            gl.PointSize(1.0f);

            gl.Begin(OpenGL.GL_POINTS);
            float x = 0, y = 0, z = 20.0f;

            int cvID = 0;//深度(颜色)数据的行标
            for (int j = 0; j < y_size; j++)
            {
                for (int i = 0; i < x_size; i++)
                {
                    if (MultipleCameras.isConverFlag==false)
                    {
                        // This centers the grid. For example, with width 320, x=0 becomes -160.
                        // Integer division shifts odd sizes by half a unit.
                        x = xyzdata[i, j, 0] - x_size / 2 * scale;//使得图像居中
                        y = xyzdata[i, j, 1] - y_size / 2 * scale;
                        z = xyzdata[i, j, 2] / scale_d;
                    }else
                    {
                        x = xyzdata[i, j, 0] * scale;//数据已在相机坐标系下对齐并居中
                        y = xyzdata[i, j, 1] * scale;
                        z = xyzdata[i, j, 2] / scale_d;
                    }
                    
                    // cvID grows by 3 per point, so point (i=2, j=1) at width 320 reads bytes 966
                    // to 968.
                    gl.Color(ColorValue[cvID], ColorValue[cvID + 1], ColorValue[cvID + 2]);
                    cvID = cvID + 3;


                    gl.Vertex(x, y, z);
                }
            }

            gl.End();
            /*-----------------------------
             * Pop the attributes (restore the scene to how it was before we did any drawing).
             */
            gl.PopAttrib();
        }

    }
}
