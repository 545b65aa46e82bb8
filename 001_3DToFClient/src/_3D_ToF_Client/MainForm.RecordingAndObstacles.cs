/*
 * Records sensor frames, ROI statistics and point clouds as text lines, reads the same line
 * layouts back for replay, and handles several menu, timer and control events of the main form.
 * WriteDataToFile picks a line layout by RecordingDataType, and ReadDataFromFile parses those
 * layouts by file-type name. In both, an all-NaN line ends each frame's ROI block and a block of
 * comma-separated distance rows can follow it. The replay-speed bar, the recording-blink timer,
 * the firmware-update launcher and the single-shot button share the util write/read handles and
 * the device object. GetObstacleDistance segments a distance frame into connected regions and
 * measures each region's extreme points and average depth. ObstacleDatasConvertPointCloud moves
 * those pixel positions onto a point cloud, and erosionBitImage is one of the morphology steps the
 * segmentation can apply.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utils;
using System.Diagnostics;
using System.Drawing.Imaging;

namespace _3D_ToF_Client
{
	public partial class MainForm : Form, InterfaceObserver
	{
		/// <summary>
		/// 数据保存到文件
		/// </summary>
		/// <param name="data"></param>
		/// <param name="dataType"></param>
		/// <returns></returns>
		/// 
		private int WriteDataToFile(Object data, MainForm.RecordingDataType dataType, Object OtherData)
		{
			// Stays 0 unless a whole distance frame is appended after the summary line. Only the
			// DEPTH_DATA and FULL_ROI_DATA cases do that, and only when
			// SharedObjects.FullPacketType is set.
			int ret_flag = 0;
			string RecodingInfo = "";
			switch (dataType)
			{
				case RecordingDataType.HEAD_INFO:
					{
						// The header string is written as given, with no separators added.
						util.wHandle.WriteLine((String)data);
					}
					break;
				case RecordingDataType.DEPTH_DATA:
					{
						HE201DeviceClass.DepthDataTypeDef RecodingData = (HE201DeviceClass.DepthDataTypeDef)data;
						// Thirteen comma-separated fields. The second is the distance at index
						// width*height/2 - width/2: for an 8x4 frame that is 16 - 4 = 12, row 1
						// column 4, the middle column of the row just above the centre.
						// ReadDataFromFile parses this column into distance_max. fps is cast to
						// uint, so a fractional rate such as 29.7 is written as 29.
						RecodingInfo = (RecodingData.distance_average).ToString() + ","
										+ (RecodingData.distance[SharedObjects.width * SharedObjects.height / 2 - SharedObjects.width / 2]).ToString() + ","
										+ (RecodingData.distance_min).ToString() + ","
										+ (RecodingData.amplitude_average).ToString() + ","
										+ (RecodingData.amplitude_average_whole).ToString() + ","
										+ (RecodingData.amplitude_low_count).ToString() + ","
										+ (RecodingData.saturation_count).ToString() + ","
										+ (RecodingData.frame_cnt).ToString() + ","
										+ ((uint)fps).ToString() + ","
										+ (RecodingData.temperature / 10).ToString() + ","
										+ (RecodingData.dist_min_threshold).ToString() + ","
										+ (RecodingData.dist_min_pix_num_threshold).ToString() + ","
										+ (RecodingData.dist_min_count).ToString();
						util.wHandle.WriteLine(RecodingInfo);
						// With full packets the whole distance frame follows the summary line: one
						// text row per sensor row, values joined by commas, and an empty line
						// closing the frame.
						if (SharedObjects.FullPacketType)
						{
							string RecordingDistance = "";
							// Collects the whole frame before one Write call. The row-major index
							// i * width + j needs distance to hold at least width*height values,
							// and the loop bounds use the form's width and height fields.
							System.Text.StringBuilder builder = new System.Text.StringBuilder();
							builder.Append(RecordingDistance);
							for (int i = 0; i < height; i++)
							{
								for (int j = 0; j < width; j++)
								{
									builder.Append(RecodingData.distance[i * width + j]);
									if (j != width - 1)
									{
										builder.Append(",");
									}
								}
								// Rows end with a bare \n rather than the writer's line
								// terminator. ReadDataFromFile hands this block to
								// ReadDistDataFromFile for the depth and full-ROI file types.
								builder.Append("\n");
							}
							builder.Append("\n");
							RecordingDistance = builder.ToString();
							util.wHandle.Write(RecordingDistance);
							ret_flag = 1;
						}
					}
					break;
				case RecordingDataType.SIMPLE_DEPTH_DATA:
					{
						HE201DeviceClass.DepthDataTypeDef RecodingData = (HE201DeviceClass.DepthDataTypeDef)data;
						// Same thirteen-field layout as DEPTH_DATA, except the second field is
						// distance_max. No distance frame follows, whatever the packet type.
						RecodingInfo = (RecodingData.distance_average).ToString() + ","
										+ (RecodingData.distance_max).ToString() + ","
										+ (RecodingData.distance_min).ToString() + ","
										+ (RecodingData.amplitude_average).ToString() + ","
										+ (RecodingData.amplitude_average_whole).ToString() + ","
										+ (RecodingData.amplitude_low_count).ToString() + ","
										+ (RecodingData.saturation_count).ToString() + ","
										+ (RecodingData.frame_cnt).ToString() + ","
										+ ((uint)fps).ToString() + ","
										+ (RecodingData.temperature / 10).ToString() + ","
										+ (RecodingData.dist_min_threshold).ToString() + ","
										+ (RecodingData.dist_min_pix_num_threshold).ToString() + ","
										+ (RecodingData.dist_min_count).ToString();
						util.wHandle.WriteLine(RecodingInfo);
					}
					break;

				case RecordingDataType.FULL_ROI_DATA:
					{
						// One line per ROI, prefixed with the current ROI group ID, giving 23
						// comma-separated fields. ReadDataFromFile skips the 20th field, fps, when
						// reading back. An empty array writes no ROI lines, only the terminator.
						HE201DeviceClass.ROIDataTypeDef[] RecodingData = (HE201DeviceClass.ROIDataTypeDef[])data;
						for (int i = 0; i < RecodingData.Length; i++)
						{
							RecodingInfo = g_params.CurrentROIGroupID + ","
								+ RecodingData[i].id + ","
																	 + (RecodingData[i].left_top_x).ToString() + ","
																	 + (RecodingData[i].left_top_y).ToString() + ","
																	 + (RecodingData[i].right_bottom_x).ToString() + ","
																	 + (RecodingData[i].right_bottom_y).ToString() + ","
																	 + (RecodingData[i].pixel_number).ToString() + ","
																	 + (RecodingData[i].amplitude).ToString() + ","
																	 + (RecodingData[i].valid_amplitude).ToString() + ","
																	 + (RecodingData[i].distance_average).ToString() + ","
																	 + (RecodingData[i].distance_max).ToString() + ","
																	 + (RecodingData[i].distance_min).ToString() + ","
																	 + (RecodingData[i].saturation_count).ToString() + ","
																	 + (RecodingData[i].threshold_state).ToString() + ","
																	 + (RecodingData[i].dist_max_x).ToString() + ","
																	 + (RecodingData[i].dist_max_y).ToString() + ","
																	 + (RecodingData[i].dist_min_x).ToString() + ","
																	 + (RecodingData[i].dist_min_y).ToString() + ","
																	 + (RecodingData[i].frame_cnt).ToString() + ","
																	 + ((uint)fps).ToString() + ","

																	 + (RecodingData[i].dist_min_threshold).ToString() + ","
																	 + (RecodingData[i].dist_min_pix_num_threshold).ToString() + ","
																	 + (RecodingData[i].dist_min_count).ToString();
							util.wHandle.WriteLine(RecodingInfo);
						}
						// The reader compares this terminator character for character, so its text
						// and field count must stay in step with the FullRoiData case of
						// ReadDataFromFile.
						util.wHandle.WriteLine("NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN");//(19 NaN)
						if (SharedObjects.FullPacketType)
						{
							// Here the distance frame comes from OtherData, which must be an int[]
							// of at least width*height values, not from data.
							int[] RecordingDistance_Int = (int[])OtherData;
							string RecordingDistance = "";
							System.Text.StringBuilder builder = new System.Text.StringBuilder();
							builder.Append(RecordingDistance);
							for (int i = 0; i < height; i++)
							{
								for (int j = 0; j < width; j++)
								{
									builder.Append(RecordingDistance_Int[i * width + j]);
									if (j != width - 1)
									{
										builder.Append(",");
									}
								}
								builder.Append("\n");
							}
							builder.Append("\n");
							RecordingDistance = builder.ToString();

							util.wHandle.Write(RecordingDistance);
							ret_flag = 1;
						}

					}
					break;
				case RecordingDataType.SIMPLE_ROI_DATA:
					{
						// Fifteen fields per ROI line, from the group ID to fps, with no threshold
						// fields and no distance frame. The reader takes the first 14 and ignores
						// fps. These lines go through Util.getInstance().WriteLineToFile rather
						// than wHandle.
						HE201DeviceClass.SimpleROIDataTypeDef[] RecodingData = (HE201DeviceClass.SimpleROIDataTypeDef[])data;
						for (int i = 0; i < RecodingData.Length; i++)
						{
							RecodingInfo = g_params.CurrentROIGroupID + "," + RecodingData[i].id + ","
																	 + (RecodingData[i].amplitude).ToString() + ","
																	 + (RecodingData[i].valid_amplitude).ToString() + ","
																	 + (RecodingData[i].distance_average).ToString() + ","
																	 + (RecodingData[i].distance_max).ToString() + ","
																	 + (RecodingData[i].distance_min).ToString() + ","
																	 + (RecodingData[i].saturation_count).ToString() + ","
																	 + (RecodingData[i].threshold_state).ToString() + ","
																	 + (RecodingData[i].dist_max_x).ToString() + ","
																	 + (RecodingData[i].dist_max_y).ToString() + ","
																	 + (RecodingData[i].dist_min_x).ToString() + ","
																	 + (RecodingData[i].dist_min_y).ToString() + ","
																	 + (RecodingData[i].frame_cnt).ToString() + ","
																	 + ((uint)fps).ToString();
							Util.getInstance().WriteLineToFile(RecodingInfo);
						}
						// Marks the end of the frame's ROI block; the SimpleRoiData reader stops
						// on exactly this text.
						Util.getInstance().WriteLineToFile("NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN");//(14 NaN)
					}
					break;
				case RecordingDataType.PIXEL_DATA:
					{
						// data must be a boxed int; any other boxed type throws
						// InvalidCastException at this unboxing cast.
						int pixeldata = (int)data;
						RecodingInfo = pixeldata.ToString();
						Util.getInstance().WriteLineToFile(RecodingInfo);
					}
					break;
				case RecordingDataType.POINT_CLOUD_DATA_PLY:
					{
						// Both data and OtherData are converted to point clouds. data is the
						// primary source, and OtherData fills points where the primary z is 0.
						MainForm.PointCloudDataTypeDef PointCloudData = new MainForm.PointCloudDataTypeDef();
						MainForm.PointCloudDataTypeDef PointCloudData1 = new MainForm.PointCloudDataTypeDef();
						DistanceToPointCloud(out PointCloudData1, (int[])OtherData);
						DistanceToPointCloud(out PointCloudData, (int[])data);
						byte r = 0;
						byte g = 0;
						byte b = 0;
						string PointCloudInfoStr = "";
						// Per point: a primary z of 0 takes the secondary point, coloured white,
						// if the secondary z lies in (0, LOW_AMPLITUDE), and otherwise becomes 0.
						// A primary z at or above LOW_AMPLITUDE becomes 0, and any other primary
						// point is kept and coloured blue. Were LOW_AMPLITUDE 1000: primary 0 with
						// secondary 500 gives the secondary point in white, primary 1200 gives 0 0
						// 0 0 0 0, and primary 800 stays, in blue.
						for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
						{
							r = 0;
							g = 0;
							b = 0;
							if (PointCloudData.point_data[i].z == 0)
							{
								if (PointCloudData1.point_data[i].z > 0 && PointCloudData1.point_data[i].z < SharedObjects.LOW_AMPLITUDE)
								{
									PointCloudData.point_data[i] = PointCloudData1.point_data[i];
									r = 255;
									g = 255;
									b = 255;
								}
								else
								{
									PointCloudData.point_data[i].x = 0;
									PointCloudData.point_data[i].y = 0;
									PointCloudData.point_data[i].z = 0;
								}
							}
							else if (PointCloudData.point_data[i].z >= SharedObjects.LOW_AMPLITUDE)
							{
								PointCloudData.point_data[i].x = 0;
								PointCloudData.point_data[i].y = 0;
								PointCloudData.point_data[i].z = 0;
							}
							else
							{
								r = 0;
								g = 0;
								b = 255;

							}
							// Coordinates are cast to int and separated by spaces, so a fractional
							// value such as 12.9 is written as 12. Zeroed points are still
							// written, keeping FRAMESIZE lines per frame.
							PointCloudInfoStr = (int)PointCloudData.point_data[i].x + " " +
													(int)PointCloudData.point_data[i].y + " " +
													(int)PointCloudData.point_data[i].z + " " +
													r + " " + g + " " + b;
							Util.getInstance().WriteLineToFile(PointCloudInfoStr);
						}
						// A trailing empty-line marker follows the FRAMESIZE point lines.
						Util.getInstance().WriteLineToFile("\n");
					}
					break;
				case RecordingDataType.POINT_CLOUD_DATA:
					{
						// Only OtherData is converted in this case; data is not read. point_data
						// is allocated here because the loop writes into it by index, whereas in
						// the PLY case DistanceToPointCloud supplies the arrays.
						MainForm.PointCloudDataTypeDef PointCloudData = new MainForm.PointCloudDataTypeDef { point_data = new PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE] };
						MainForm.PointCloudDataTypeDef PointCloudData1 = new MainForm.PointCloudDataTypeDef();
						string PointCloudInfoStr = "";
						DistanceToPointCloud(out PointCloudData1, (int[])OtherData);
						for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
						{

							// Keeps points with z in (0, LOW_AMPLITUDE) and writes every other
							// point as 0,0,0, so each frame has exactly FRAMESIZE point entries.
							if (PointCloudData1.point_data[i].z > 0 && PointCloudData1.point_data[i].z < SharedObjects.LOW_AMPLITUDE)
							{
								PointCloudData.point_data[i] = PointCloudData1.point_data[i];
							}
							else
							{
								PointCloudData.point_data[i].x = 0;
								PointCloudData.point_data[i].y = 0;
								PointCloudData.point_data[i].z = 0;
							}
							PointCloudInfoStr = PointCloudData.point_data[i].x + "," +
													PointCloudData.point_data[i].y + "," +
													PointCloudData.point_data[i].z + "\n";
							// The string already ends in \n and WriteLine appends the writer's own
							// line terminator, so each point is followed by an empty line.
							util.wHandle.WriteLine(PointCloudInfoStr);
						}
						util.wHandle.WriteLine("\n");

					}
					break;

			}
			return ret_flag;
		}
		/// 从文件读取数据
		public static int ReadDataFromFile(string FileType, out object[] args)
		{
			// Starts at 1. Each case returns 0 at end of stream, and the cases that read distance
			// rows take their result from ReadDistDataFromFile.
			int ret = 1;
			// Five slots are allocated, and the cases fill args[0] to args[2]. An unknown file
			// type leaves all of them null.
			args = new object[5];
			string readCache = "";
			string split_token = ",";
			int index = 0;

			switch (FileType)
			{
				case "DepthData Recording Data":
					HE201DeviceClass.DepthDataTypeDef DepthData = new HE201DeviceClass.DepthDataTypeDef();
					// Reads one summary line in the DEPTH_DATA layout; columns after temperature
					// are not parsed here.
					readCache = Util.getInstance().rHandle.ReadLine();
					// ReadLine returns null at end of stream, which ends the replay with 0.
					if (Util.getInstance().rHandle == null || readCache == null)
					{
						return 0;
					}
					// The Convert calls throw FormatException on a non-numeric field and
					// OverflowException on an out-of-range one, and a short line throws
					// IndexOutOfRangeException. Nothing in this method catches them.
					string[] depthDataStrAfterSplit = readCache.Split(split_token.ToCharArray());
					index = 0;
					DepthData.distance_average = Convert.ToUInt16(depthDataStrAfterSplit[index++]);
					// The second column lands in distance_max; in DEPTH_DATA recordings it holds
					// the centre-row pixel distance.
					DepthData.distance_max = Convert.ToUInt16(depthDataStrAfterSplit[index++]);
					DepthData.distance_min = Convert.ToUInt16(depthDataStrAfterSplit[index++]);
					DepthData.amplitude_average = Convert.ToUInt16(depthDataStrAfterSplit[index++]);
					DepthData.amplitude_average_whole = Convert.ToUInt16(depthDataStrAfterSplit[index++]);
					// Skips the amplitude_low_count column.
					index++;
					DepthData.saturation_count = Convert.ToUInt16(depthDataStrAfterSplit[index++]);
					DepthData.frame_cnt = Convert.ToUInt32(depthDataStrAfterSplit[index++]);
					// Skips the fps column.
					index++;
					// temperature receives the number as written in the file, which
					// WriteDataToFile produced by dividing by 10.
					DepthData.temperature = Convert.ToInt16(depthDataStrAfterSplit[index++]);
					// Every frame of this file type carries its distance rows, whatever packet
					// type is chosen now.
					ret = ReadDistDataFromFile(out DepthData.distance, SharedObjects.width, SharedObjects.height);
					args[0] = DepthData;
					break;
				case "Simple DepthData Recording Data":
					// Parses only the first seven columns, up to saturation_count, and reads no
					// distance rows, so ret stays 1.
					HE201DeviceClass.DepthDataTypeDef DepthDatas = new HE201DeviceClass.DepthDataTypeDef();
					readCache = Util.getInstance().rHandle.ReadLine();
					if (Util.getInstance().rHandle == null || readCache == null)
					{
						return 0;
					}
					string[] depthDataStrAfterSplits = readCache.Split(split_token.ToCharArray());
					index = 0;
					DepthDatas.distance_average = Convert.ToUInt16(depthDataStrAfterSplits[index++]);
					DepthDatas.distance_max = Convert.ToUInt16(depthDataStrAfterSplits[index++]);
					DepthDatas.distance_min = Convert.ToUInt16(depthDataStrAfterSplits[index++]);
					DepthDatas.amplitude_average = Convert.ToUInt16(depthDataStrAfterSplits[index++]);
					DepthDatas.amplitude_average_whole = Convert.ToUInt16(depthDataStrAfterSplits[index++]);
					index++;
					DepthDatas.saturation_count = Convert.ToUInt16(depthDataStrAfterSplits[index++]);
					args[0] = DepthDatas;
					break;
				case "FullRoiData Recording Data":
					{
						// The array holds g_params.ROInumber entries and grows for a frame with
						// more ROI lines before the terminator.
						HE201DeviceClass.ROIDataTypeDef[] RecoverData = new HE201DeviceClass.ROIDataTypeDef[g_params.ROInumber];
						UInt16[] dist = new UInt16[SharedObjects.FRAMESIZE];
						// Counts the ROI lines read for this frame; it indexes RecoverData.
						int i = 0;
						while (true)
						{
							readCache = Util.getInstance().rHandle.ReadLine();
							if (readCache == "NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN")//(19 NaN)
							{
								// Reaching the terminator sets 0. The result of reading the
								// distance frame that follows replaces it.
								ret = 0;
								break;
							}

							// A null line means the stream ended inside an ROI block, so the frame
							// is dropped and 0 is returned.
							if (Util.getInstance().rHandle == null || readCache == null)
							{
								return 0;
							}
							string[] fullRoiStrAfterSplit = readCache.Split(split_token.ToCharArray());
							index = 0;
							// If the block has fewer lines than ROInumber, the remaining entries
							// keep their default zero values. For example, with ROInumber 4 and
							// two lines, entries 2 and 3 stay zero.
							if (i == RecoverData.Length) Array.Resize(ref RecoverData, i + 1);
							// Overwritten by each line, so args[0] ends with the group ID of the
							// block's last ROI line, boxed as a byte.
							args[0] = Convert.ToByte(fullRoiStrAfterSplit[index++]);
							RecoverData[i].id = Convert.ToByte(fullRoiStrAfterSplit[index++]);
							RecoverData[i].left_top_x = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].left_top_y = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].right_bottom_x = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].right_bottom_y = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].pixel_number = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].amplitude = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].valid_amplitude = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].distance_average = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].distance_max = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].distance_min = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].saturation_count = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].threshold_state = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].dist_max_x = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].dist_max_y = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].dist_min_x = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].dist_min_y = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].frame_cnt = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							// Skips the fps column between frame_cnt and the threshold fields.
							index++;
							RecoverData[i].dist_min_threshold = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].dist_min_pix_num_threshold = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							RecoverData[i].dist_min_count = Convert.ToUInt16(fullRoiStrAfterSplit[index++]);
							i++;
						}
						// Every frame of this file type carries its distance rows, whatever packet
						// type is chosen now.
						ret = ReadDistDataFromFile(out dist, SharedObjects.width, SharedObjects.height);
						args[1] = RecoverData;
						// The UInt16 frame is widened to int[], the type that the FULL_ROI_DATA
						// writer and GetObstacleDistance take.
						args[2] = Array.ConvertAll(dist, d => (int)d);
					}
					break;
				case "SimpleRoiData Recording Data":
					{
						HE201DeviceClass.SimpleROIDataTypeDef[] RecoverData = new HE201DeviceClass.SimpleROIDataTypeDef[g_params.ROInumber];
						int i = 0;

						while (true)
						{
							readCache = Util.getInstance().rHandle.ReadLine();
							if (readCache == "NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN,NaN")//(14 NaN)
							{
								break;
							}
							if (Util.getInstance().rHandle == null || readCache == null)
							{
								return 0;
							}
							string[] simpleRoiStrAfterSplit = readCache.Split(split_token.ToCharArray());
							index = 0;
							if (i == RecoverData.Length) Array.Resize(ref RecoverData, i + 1);
							// The group ID is boxed as Int32 here but as a byte for full-ROI
							// files, so callers must unbox args[0] by file type.
							args[0] = Convert.ToInt32(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].id = Convert.ToByte(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].amplitude = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].valid_amplitude = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].distance_average = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].distance_max = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].distance_min = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].saturation_count = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].threshold_state = Convert.ToByte(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].dist_max_x = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].dist_max_y = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].dist_min_x = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							RecoverData[i].dist_min_y = Convert.ToUInt16(simpleRoiStrAfterSplit[index++]);
							// The 15th column, fps, is not read.
							RecoverData[i].frame_cnt = Convert.ToUInt32(simpleRoiStrAfterSplit[index++]);
							i++;
						}
						// No distance rows follow this file type, so reaching the terminator
						// always gives 1.
						args[1] = RecoverData;
						ret = 1;
					}
					break;
				default:
					{
						ret = 0;
					}
					break;
			}
			return ret;
		}
		/// 设置回放定时器
		private void trackBar_fps_set_Scroll(object sender, EventArgs e)
		{
			// Integer division turns the bar value into a period in milliseconds: 30 gives 1000/30
			// = 33 ms. A value of 0 would throw DivideByZeroException.
			period = (1000 / trackBar_fps_set.Value);
			timer_replay.Interval = period;
		}
		/// 显示录制状态
		private void timer_tock_Tick(object sender, EventArgs e)
		{
			// The blink and handle cleanup below run only while isStart is true.
			if (isStart == true)
			{
				// Even ticks colour the label, red while a write handle is open and green while
				// only a read handle is open. Odd ticks reset it to white, which makes the label
				// blink.
				if (tick_tock_count % 2 == 0)
				{
					if (util.wHandle != null)
					{
						this.RecordingName.BackColor = Color.Red;
					}
					else if (util.rHandle != null)
					{
						this.RecordingName.BackColor = Color.Green;
					}
				}
				else
				{
					if (util.wHandle != null)
					{
						this.RecordingName.BackColor = Color.White;
					}
					else if (util.rHandle != null)
					{
						this.RecordingName.BackColor = Color.White;
					}
				}
				tick_tock_count++;
				// Once both recording flags are false, the write handle is closed and cleared on
				// this tick. The file therefore stays open until the first tick after recording
				// stops.
				if (isRecordingPlyData == false && isRecording == false)
				{
					if (util.wHandle != null)
					{
						util.wHandle.Close();
						util.wHandle = null;
					}
					RecordingName.BackColor = Color.White;
				}
			}
			else
			{

			}
		}
		/// 连接信息
		private void 设备信息ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//工作状态检查
			if (isStart == false)
			{
				// The OKCancel result is ignored; either button just returns.
				MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
				return;
			}
			// Before the info window opens, the device is put into MinOfRunModeType and the start
			// menu item goes back to its start text and lime colour.
			HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
			isStartFlag = false;
			开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
			开始ToolStripMenuItem.BackColor = Color.Lime;

			// getInstance returns a shared HardwareInfo, so repeated clicks Show the same window.
			HardwareInfo hardwareInfo = HardwareInfo.getInstance();
			hardwareInfo.Show();
		}
		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			About aboutForm = new About();
			aboutForm.StartPosition = FormStartPosition.CenterParent;
			// Shown modally and centred over this form.
			aboutForm.ShowDialog(this);
		}
		/// 升级固件
		private void 固件升级ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (isStart == true)
			{
				// Both timers are disabled before the device is disconnected, and nothing here
				// turns them back on.
				if (timer_replay != null)
				{
					timer_replay.Enabled = false;
				}
				if (timer_tock != null)
				{
					timer_tock.Enabled = false;
				}
				HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
				g_params.deviceObj.disconnect();

				// With isStart false, timer_tock_Tick also does nothing until the next connection.
				isStart = false;
				ConnectStatusToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_DISCONNECT");
			}

			// One Process object is kept in UpDateFirmware. It is created on the first click, and
			// later clicks start it again only after the previous updater has exited, so clicks
			// never start a second concurrent copy.
			if (UpDateFirmware == null)
			{
				UpDateFirmware = new Process();
				// The updater executable is looked up in the application's base directory.
				UpDateFirmware.StartInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RALTERIX-3D160-Update.exe");
				UpDateFirmware.Start();
			}
			else
			{
				if (UpDateFirmware.HasExited)
				{
					UpDateFirmware.Start();
				}
			}
			// StartInfo is read when Start is called, so this window style takes effect only on
			// later restarts.
			UpDateFirmware.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
		}
		/// 单帧模式
		private void button_singleCapture_Click(object sender, EventArgs e)
		{
			// The packet type follows SharedObjects.FullPacketType and is sent before the run mode
			// switches to RUN_SINGLE_SHOT.
			if (SharedObjects.FullPacketType)
			{
				HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_FULL);
			}
			else
			{
				HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE);
			}
			HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT);
			// Clears isStartFlag and resets the start menu item, as the device-info command does.
			isStartFlag = false;
			开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
			开始ToolStripMenuItem.BackColor = Color.Lime;
		}
		/// 障碍物检测参数设置警报
		private void checkBox4_CheckedChanged(object sender, EventArgs e)
		{
			// isObstacle mirrors the check box. ObstacleForm.getInstance returns a shared form,
			// and when the box is unchecked isObstacleFromClose is already true while that form
			// closes.
			isObstacle = checkBox4.Checked;
			ObstacleForm obstacleForm = ObstacleForm.getInstance();
			if (checkBox4.Checked == true)
			{
				obstacleForm.Show();
			}
			else
			{
				ObstacleForm.isObstacleFromClose = true;
				obstacleForm.Close();
			}
		}
		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Casting a decimal outside int range throws OverflowException, and the catch then
				// keeps the previous threshold_offset. GetObstacleDistance passes this offset to
				// both local-threshold splits.
				threshold_offset = (int)numericUpDown1.Value;
			}
			catch (Exception exc)
			{

			}
		}
		private void numericUpDown_connected_pix_num_thre_ValueChanged(object sender, EventArgs e)
		{
			// Passed as the last argument to both BinImageConnectedDomainMark calls in
			// GetObstacleDistance.
			connected_pix_num_thre = (int)numericUpDown_connected_pix_num_thre.Value;
		}
		/// <summary>
		/// 图像处理数据集合Distance
		/// </summary>
		/// <param name="Distance"></param>
		/// <returns></returns>
		public static Int32[] GetObstacleDistance(Int32[] Distance, out ObstacleDataTypedef[] obstacleDatas)
		{
			// Two binary images come from the same distance frame, one split along lines and one
			// along lines and rows, both using threshold_offset. Each then goes through
			// QuickAdaptiveThreshold. The arrays allocated here are replaced by the returned ones.
			byte[] ObstacleBitImage_SLBTSL = new byte[SharedObjects.FRAMESIZE];///行列局部阈值分割
			byte[] ObstacleBitImage_SLBTSLR = new byte[SharedObjects.FRAMESIZE];
			ObstacleBitImage_SLBTSL = DistanceImageBackgroundSplitByLocalThresholdSplitLine(Distance, SharedObjects.width, SharedObjects.height, threshold_offset);
			ObstacleBitImage_SLBTSLR = DistanceImageBackgroundSplitByLocalThresholdSplitLineRow(Distance, SharedObjects.width, SharedObjects.height, threshold_offset);
			byte[] Bit_Accumu_Normal_1 = Util.getInstance().QuickAdaptiveThreshold(ObstacleBitImage_SLBTSL, SharedObjects.width, SharedObjects.height);
			byte[] Bit_Accumu_Normal_2 = Util.getInstance().QuickAdaptiveThreshold(ObstacleBitImage_SLBTSLR, SharedObjects.width, SharedObjects.height);
			//膨胀腐蚀
			if (g_params.DilatationEnable)
			{
				// Dilation and erosion run one pass each, only on the second image, and dilation
				// always runs first.
				Bit_Accumu_Normal_2 = dilatationBitImage(Bit_Accumu_Normal_2, 1);
			}
			if (g_params.ErosionEnable)
			{
				Bit_Accumu_Normal_2 = erosionBitImage(Bit_Accumu_Normal_2, 1);
			}
			byte[] masks;
			byte[] maskc;
			// Both images are labelled into eight-connected domains, but the obstacles below come
			// from the second image's domains, bin_cd_info2.
			Util.ConnectedDomainInfoTypeDef[] bin_cd_info = Util.getInstance().BinImageConnectedDomainMark(Bit_Accumu_Normal_1, SharedObjects.width, SharedObjects.height, Util.ConnectedDomainModeTypeDef.EIGHT_CONNECTED_DOMAIN, out masks, connected_pix_num_thre);
			Util.ConnectedDomainInfoTypeDef[] bin_cd_info2 = Util.getInstance().BinImageConnectedDomainMark(Bit_Accumu_Normal_2, SharedObjects.width, SharedObjects.height, Util.ConnectedDomainModeTypeDef.EIGHT_CONNECTED_DOMAIN, out maskc, connected_pix_num_thre);//Eight 
			// The domain count is stored in a byte, so 256 or more domains wrap modulo 256.
			byte obstacle_number = (byte)bin_cd_info2.Length;
			obstacleDatas = new MainForm.ObstacleDataTypedef[(int)obstacle_number];
			for (int i = 0; i < obstacle_number; i++)
			{
				obstacleDatas[i].DistanceAverage = 0;
				obstacleDatas[i].FrameCount = 0;
				obstacleDatas[i].Id = 0;
				obstacleDatas[i].LeftPoint = new MainForm.PerPointCloudDataTypeDef();
				obstacleDatas[i].RightPoint = new MainForm.PerPointCloudDataTypeDef();
				obstacleDatas[i].MinPoint = new MainForm.PerPointCloudDataTypeDef();
				obstacleDatas[i].MaxPoint = new MainForm.PerPointCloudDataTypeDef();
				obstacleDatas[i].UpperPoint = new MainForm.PerPointCloudDataTypeDef();
				obstacleDatas[i].DownPoint = new MainForm.PerPointCloudDataTypeDef();
				obstacleDatas[i].PixelNumber = 0;
				// Each obstacle gets a full-frame buffer indexed like the distance frame. Pixels
				// outside its domain keep z 0.
				obstacleDatas[i].PixelBuffer = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
			}
			bool first_time = true;
			UInt32 deep_sum = 0;
			UInt32 valid_pix_count = 0;
			// Returned to the caller: the original distance at every obstacle pixel and 0
			// everywhere else.
			int[] Distance_obstacle = new int[Distance.Length];
			for (int i = 0; i < obstacle_number; i++)
			{
				for (int j = 0; j < bin_cd_info2[i].pos.Length; j++)
				{
					Util.CoordinateTypeDef pos = bin_cd_info2[i].pos[j];
					Distance_obstacle[pos.y * SharedObjects.width + pos.x] = Distance[pos.y * SharedObjects.width + pos.x];
					obstacleDatas[i].PixelBuffer[pos.y * SharedObjects.width + pos.x].z = Distance[pos.y * SharedObjects.width + pos.x];
				}
				first_time = true;
				deep_sum = 0;
				valid_pix_count = 0;
				obstacleDatas[i].Id = (byte)(i);
				// Scans the buffer in row-major order and gives every entry its x and y. Only
				// pixels with z > 0 count, which are the domain's pixels with a nonzero distance.
				for (int m = 0; m < SharedObjects.height; m++)
				{
					for (int n = 0; n < SharedObjects.width; n++)
					{
						obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].x = n;
						obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].y = m;
						if (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z > 0)
						{
							// The first such pixel seeds all six extreme points, even when its z
							// is at or above LOW_AMPLITUDE.
							if (first_time == true)
							{
								obstacleDatas[i].MaxPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								obstacleDatas[i].MinPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								obstacleDatas[i].RightPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								obstacleDatas[i].LeftPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								obstacleDatas[i].UpperPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								obstacleDatas[i].DownPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								first_time = false;
							}
							// PixelNumber counts every nonzero pixel, while the average and the
							// extreme-point updates use only pixels below LOW_AMPLITUDE.
							obstacleDatas[i].PixelNumber++;
							if (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z < SharedObjects.LOW_AMPLITUDE)
							{
								deep_sum = deep_sum + (UInt32)obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z;
								valid_pix_count++;

								// Left, right, upper and down are tested each on its own, so one
								// pixel can update several of them in a step.
								if (obstacleDatas[i].LeftPoint.x > n)  //最左点
								{
									obstacleDatas[i].LeftPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
								}
								else if (obstacleDatas[i].LeftPoint.x == n) //最左点
								{
									// On a tie in column, the larger z wins: with LeftPoint at (2,
									// 3) with z 300, a pixel at (2, 5) with z 400 replaces it.
									// Right, upper and down work the same way.
									if (obstacleDatas[i].LeftPoint.z < obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z)//最近点
									{
										obstacleDatas[i].LeftPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
									}
								}
								if (obstacleDatas[i].RightPoint.x < n) //最右点
								{
									obstacleDatas[i].RightPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
								}
								else if (obstacleDatas[i].RightPoint.x == n)   //最右点
								{   //最右侧点
									if (obstacleDatas[i].RightPoint.z < obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z)//最近点 //值替换
									{
										obstacleDatas[i].RightPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
									}
								}
								if (obstacleDatas[i].UpperPoint.y > m) //最上点
								{
									obstacleDatas[i].UpperPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
								}
								else if (obstacleDatas[i].UpperPoint.y == m) //最上点
								{////最上侧点
									if (obstacleDatas[i].UpperPoint.z < obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z) //最近点
									{
										obstacleDatas[i].UpperPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
									}
								}
								if (obstacleDatas[i].DownPoint.y < m)  //最下点
								{
									obstacleDatas[i].DownPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
								}
								else if (obstacleDatas[i].DownPoint.y == m)  //最下点
								{//最下侧点
									if (obstacleDatas[i].DownPoint.z < obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z)//最近点
									{
										obstacleDatas[i].DownPoint = (obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width]);
									}
								}
								// A pixel with z equal to or below the current minimum in another
								// column replaces MinPoint, so ties go to the later pixel in scan
								// order. In the same column, the ternary takes only a strictly
								// nearer pixel, so a tie keeps the old point.
								if (obstacleDatas[i].MinPoint.z >= obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z)///距离最近点
								{///中心
									if (obstacleDatas[i].MinPoint.x == n)
									{
										obstacleDatas[i].MinPoint = (obstacleDatas[i].MinPoint.z > obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z) ? obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width] : obstacleDatas[i].MinPoint;
									}
									else
									{
										obstacleDatas[i].MinPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
									}

								}
								// Strictly greater, so among equal farthest values the first pixel
								// in scan order is kept.
								if (obstacleDatas[i].MaxPoint.z < obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width].z)/////距离最远点
								{
									obstacleDatas[i].MaxPoint = obstacleDatas[i].PixelBuffer[n + m * SharedObjects.width];
								}
							}
							else
							{

							}
						}
					}
				}
				// Guards the division: with no valid pixels the average is 0/1 = 0. Otherwise, for
				// example, depths 100, 200 and 300 give 600/3 = 200, truncated to UInt16.
				valid_pix_count = valid_pix_count == 0 ? (UInt32)1 : valid_pix_count;
				obstacleDatas[i].DistanceAverage = (UInt16)(deep_sum / valid_pix_count);
			}

			return Distance_obstacle;

		}
		/// <summary>
		/// Converter：ObstacleDataTypedef ==> PointCloudDataTypeDef
		/// </summary>
		/// <param name="obstacleDatas"></param>
		/// <param name="PointCloudData"></param>
		/// <returns></returns>
		private MainForm.ObstacleDataTypedef[] ObstacleDatasConvertPointCloud(MainForm.ObstacleDataTypedef[] obstacleDatas, MainForm.PointCloudDataTypeDef PointCloudData)
		{
			// Works in place: the returned array is the one passed in, and its extreme points and
			// PixelBuffer arrays are overwritten.
			MainForm.ObstacleDataTypedef[] obstacleDatasPointCloud = obstacleDatas;
			for (int i = 0; i < obstacleDatasPointCloud.Length; i++)
			{
				// Pixel (x, y) maps to point index FRAMESIZE - 1 - (x + y*width), so pixels are
				// read from the point cloud in reverse order. With width 4 and FRAMESIZE 8, pixel
				// (1, 0) maps to 6 and pixel (3, 1) maps to 0.
				obstacleDatasPointCloud[i].LeftPoint = PointCloudData.point_data[SharedObjects.FRAMESIZE - 1 - ((int)obstacleDatasPointCloud[i].LeftPoint.x + (int)obstacleDatasPointCloud[i].LeftPoint.y * width)];
				obstacleDatasPointCloud[i].RightPoint = PointCloudData.point_data[SharedObjects.FRAMESIZE - 1 - ((int)obstacleDatasPointCloud[i].RightPoint.x + (int)obstacleDatasPointCloud[i].RightPoint.y * width)];
				obstacleDatasPointCloud[i].UpperPoint = PointCloudData.point_data[SharedObjects.FRAMESIZE - 1 - ((int)obstacleDatasPointCloud[i].UpperPoint.x + (int)obstacleDatasPointCloud[i].UpperPoint.y * width)];
				obstacleDatasPointCloud[i].DownPoint = PointCloudData.point_data[SharedObjects.FRAMESIZE - 1 - ((int)obstacleDatasPointCloud[i].DownPoint.x + (int)obstacleDatasPointCloud[i].DownPoint.y * width)];
				obstacleDatasPointCloud[i].MinPoint = PointCloudData.point_data[SharedObjects.FRAMESIZE - 1 - ((int)obstacleDatasPointCloud[i].MinPoint.x + (int)obstacleDatasPointCloud[i].MinPoint.y * width)];
				// GetObstacleDistance gave entry j the coordinates of pixel j. So when width
				// equals SharedObjects.width, entry j receives point FRAMESIZE - 1 - j, whether or
				// not that pixel belongs to the obstacle.
				for (int j = 0; j < SharedObjects.FRAMESIZE; j++)
				{
					obstacleDatasPointCloud[i].PixelBuffer[j] = PointCloudData.point_data[SharedObjects.FRAMESIZE - 1 - ((int)obstacleDatasPointCloud[i].PixelBuffer[j].x + (int)obstacleDatasPointCloud[i].PixelBuffer[j].y * width)];
				}
			}
			return obstacleDatasPointCloud;
		}
		#region 腐蚀膨胀
		public static Byte[] erosionBitImage(byte[] img, int count)
		{
			// res starts as a copy, so border pixels keep their input values; imgcopy is the
			// source that each pass reads.
			byte[] res = new byte[img.Length];
			byte[] imgcopy = new byte[img.Length];
			Array.Copy(img, res, img.Length);
			Array.Copy(img, imgcopy, img.Length);
			// ANDing with 255 leaves a byte unchanged, so each result is the bitwise AND of the
			// 3x3 neighbourhood. On a 0/255 image a pixel stays 255 only when all nine pixels are
			// 255.
			byte[,] t = { { 255, 255, 255 }, { 255, 255, 255 }, { 255, 255, 255 } };
			for (int k = 0; k < count; k++)
			{
				for (int i = 0; i < SharedObjects.height; i++)
				{
					for (int j = 0; j < SharedObjects.width; j++)
					{
						// Pixels on the outer rows and columns are skipped and keep their input
						// value.
						if (j - 1 < 0 || j + 1 >= SharedObjects.width || i - 1 < 0 || i + 1 >= SharedObjects.height)
						{
							continue;
						}
						res[i * SharedObjects.width + j] = (byte)(
							imgcopy[(i - 1) * SharedObjects.width + (j - 1)] & t[0, 0]
							& (imgcopy[(i - 1) * SharedObjects.width + j] & t[0, 1])
							& (imgcopy[(i - 1) * SharedObjects.width + (j + 1)] & t[0, 2])
							& (imgcopy[i * SharedObjects.width + (j - 1)] & t[1, 0])
							& (imgcopy[i * SharedObjects.width + j] & t[1, 1])
							& (imgcopy[i * SharedObjects.width + (j + 1)] & t[1, 2])
							& (imgcopy[(i + 1) * SharedObjects.width + (j - 1)] & t[2, 0])
							& (imgcopy[(i + 1) * SharedObjects.width + j] & t[2, 1])
							& (imgcopy[(i + 1) * SharedObjects.width + (j + 1)] & t[2, 2]));
					}
				}
				// Copying the result back makes the next pass erode the previous pass's output, so
				// count 2 shrinks a region by two pixels on each side.
				Array.Copy(res, imgcopy, res.Length);
			}
			// With count 0 the loop never runs and an unchanged copy of img is returned.
			return res;
		}

		#endregion

	}
}
