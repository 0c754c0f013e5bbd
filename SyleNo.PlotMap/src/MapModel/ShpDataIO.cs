/*
 * Reads a shapefile into a Layer. ReadShp parses the 100-byte main header and creates a layer
 * whose geometry type follows the header's shape type. It loads the coordinate system from the
 * .prj file beside it, then hands the open reader to the point, polyline or polygon loop. Each
 * loop walks records until the stream ends and adds one row per record: the record number, the
 * geometry as read, its projected copy and a center point. The streams are then closed, and
 * ReadDbf writes attribute columns from the .dbf beside it into those same rows by position, so it
 * has to run after the record loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace SyleNo.PlotMap.MapModel
{
    public class ShpDataIO
    {
        /// <summary>
        /// The path must name an existing readable file; the .prj and .dbf files are looked up
        /// beside it by replacing its extension.
        /// </summary>
        public static Layer ReadShp(string fileName)
        {
            Layer layer = null;
            // The name is the text after the last path separator with the last four characters
            // dropped, so the path must end in a four-character extension such as ".shp".
            int index = fileName.LastIndexOfAny(new[] { '\\', '/' });
            // For C:\maps\roads.shp the index is 7 and the length is 17 - 7 - 1 - 4 = 5, which
            // gives roads; with no separator the index is -1 and the name starts at character 0.
            string name = fileName.Substring(index + 1, fileName.Length - index - 1 - 4);
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);

            // The file code and the file length are stored big-endian, while the version and shape
            // type that follow are little-endian, so only the first two go through
            // OnChangeByteOrder.
            int fileCode = OnChangeByteOrder(br.ReadInt32()); //读4位 文件编码--
            br.ReadBytes(20); // 读20位 保留5个
            int fileLength = OnChangeByteOrder(br.ReadInt32());//文件长度--

            int version = br.ReadInt32(); // 版本号--
            int shpType = br.ReadInt32();//空间数据类型--

            double minX = br.ReadDouble(); //  --
            double minY = br.ReadDouble(); //  --
            double maxX = br.ReadDouble(); //  --
            double maxY = br.ReadDouble(); //  --
            // The reads so far total 4 + 20 + 4 + 4 + 4 + 32 = 68 bytes; these 32 bring the reader
            // to byte 100, where the first record header starts.
            br.ReadBytes(32); //Z M 4组 各8字节 高程 计量


            //读shp文件数据
            switch (shpType)
            {
                // Each base type shares a reader with its Z and M variants, because those readers
                // jump to each record's stored end and so pass over the extra measures.
                case 1: //点类型
                case 11: //点Z类型
                case 21: //点M类型
                    layer = Layer.CreateLayer(name, typeof(ShpPointD), fileName);
                    // ReadPrj has to run before the record loop, because each record's projected
                    // copy is built from layer._CoordinateSystem.
                    ReadPrj(fileName, ref layer);
                    ReadShpPoint(br, ref layer);
                    break;
                case 3: //线类型
                case 13: //线Z类型
                case 23: //线M类型
                    layer = Layer.CreateLayer(name, typeof(ShpMultiPolyLine), fileName);
                    ReadPrj(fileName, ref layer);
                    ReadShpPolyline(br, ref layer);
                    break;
                case 5: //多边形类型
                case 15: //多边形Z类型
                case 25: //多边形M类型
                    layer = Layer.CreateLayer(name, typeof(ShpMultiPolygon), fileName);
                    ReadPrj(fileName, ref layer);
                    ReadShpPolygon(br, ref layer);
                    break;
                case 2: //空类型
                    break;
                case 4: //多点类型
                    break;
                case 8: //多面体(暂不支持)
                    break;
            }
            // The layer's box comes from the header values, not from the records; its projected
            // version uses whatever coordinate system ReadPrj left on the layer.
            layer.MBR = new RectangleD(minX, maxX, minY, maxY);
            layer.PRJMBR = layer.MBR.ConvertToPrj(layer._CoordinateSystem);

            // Closed once every record is read; the attribute pass below opens its own stream and
            // writes into the rows the record loop has just added.
            br.Dispose();
            fs.Dispose();

            //读dbf 插入字段
            ReadDbf(ref layer, fileName);

            return layer;
        }




        /// <summary>
        /// Parses the WKT text of the .prj beside fileName with ProjNet and stores it on the layer;
        /// a missing file, or text that fails to parse, leaves layer._CoordinateSystem as it was,
        /// with no error raised.
        /// </summary>
        private static void ReadPrj(string fileName, ref Layer layer)
        {
            string projFileName = Path.ChangeExtension(fileName, ".prj");

            if (File.Exists(projFileName))
            {
                try
                {
                    string wkt = File.ReadAllText(projFileName);
                    ProjNet.CoordinateSystems.CoordinateSystemFactory cFac = new ProjNet.CoordinateSystems.CoordinateSystemFactory();
                    ProjNet.CoordinateSystems.CoordinateSystem cSystem = cFac.CreateFromWkt(wkt);
                    layer._CoordinateSystem = cSystem;
                }
                catch (Exception)
                {
                }
            }
        }



        /// <summary>
        /// Only the record-number read at the top of each pass ends the loop at end of stream; a
        /// stream that ends inside a record raises EndOfStreamException out of this method.
        /// </summary>
        private static void ReadShpPoint(BinaryReader br, ref Layer layer)
        {
            while (true)
            {
                int record_num;
                try
                {
                    record_num = OnChangeByteOrder(br.ReadInt32()); //读取4位数据，顺序读 记录号
                }
                catch (EndOfStreamException) //如果读到最后，将会触发EndOfStreamException
                {
                    break;
                }
                // The content length (in 16-bit words) gives where the record ends, so the Z and M
                // values that follow x and y in the Z and M types are skipped below.
                long record_end = OnChangeByteOrder(br.ReadInt32()) * 2L + br.BaseStream.Position; //读取4位 数据 记录内容长度(空间数据的二进制格式包含的字节数)

                // A shape type of 0 marks a null record, whose content is just this type field, so
                // the next record header starts right here.
                if (br.ReadInt32() == 0) //4位 Null 类型说明 0：空
                {
                    layer.Records.Rows.Add(record_num, null, null);
                    continue;
                }

                double x = br.ReadDouble(); // 8位
                double y = br.ReadDouble(); // 8位 --
                // The content length is counted from just after the length field. A plain point
                // has 10 words, so the end lies 20 bytes on: the 4-byte type plus x and y. A point
                // with Z and M has 18 words (36 bytes), so 16 extra bytes are skipped here.
                // Math.Max never moves the stream backwards.
                br.BaseStream.Position = Math.Max(record_end, br.BaseStream.Position); //略过Z M值
                var ScreenShapePoint = new ShpPointD(x, y);
                ScreenShapePoint.CoordinateSystem = layer._CoordinateSystem;

                // Each row keeps both the geometry as read and its projection into the layer's
                // coordinate system; the center is taken from the projected copy.
                var PrintShapePoint = (ShpPointD)ScreenShapePoint.ConvertToPrj();
                var centerPoint = ShpLayerTools.GetCenterPoint(PrintShapePoint);
                layer.Records.Rows.Add(record_num, ScreenShapePoint, PrintShapePoint, centerPoint);
            }
        }


        /// <summary>
        /// Reads polyline records with the same loop shape as ReadShpPoint; each record's parts
        /// become one ShpMultiPolyLine, boxed by the record's own bounding box.
        /// </summary>
        private static void ReadShpPolyline(BinaryReader br, ref Layer layer)
        {
            while (true)
            {
                int record_num;
                try
                {
                    record_num = OnChangeByteOrder(br.ReadInt32()); //读取4位数据，顺序读 记录号
                }
                catch (EndOfStreamException) //如果读到最后，将会触发EndOfStreamException
                {
                    break;
                }
                // Marks where the record's content ends, measured from just after this length
                // field; the seek after the point loop uses it to pass over any Z and M ranges and
                // arrays.
                long record_end = OnChangeByteOrder(br.ReadInt32()) * 2L + br.BaseStream.Position; //读取4位 数据 记录内容长度(空间数据的二进制格式包含的字节数)

                if (br.ReadInt32() == 0) //4位 Null 类型说明 0：空
                {
                    layer.Records.Rows.Add(record_num, null, null);
                    continue;
                }

                double minX = br.ReadDouble(); // 8位
                double minY = br.ReadDouble(); // 8位 --
                double maxX = br.ReadDouble(); //8位
                double maxY = br.ReadDouble();

                var screen_line_box = new RectangleD(minX, maxX, minY, maxY);

                int poly_count = br.ReadInt32();//4位 线的数量
                int point_count = br.ReadInt32();//4位 点的数量
                // Rejects negative counts, and counts whose part indices and points could not fit
                // in the rest of the stream, before any array is sized from them. For example, 2
                // parts and 10 points need 2*4 + 10*16 = 168 bytes.
                CheckCounts(br, poly_count, point_count);
                int[] partStarts = new int[poly_count + 1];

                for (int i = 0; i < poly_count; i++)
                {
                    partStarts[i] = br.ReadInt32();//读取每条线首点的位置  要计算线的点个数 需要 用start+len-1
                }
                // A sentinel equal to the point count closes the last part, so each part's length
                // is the next start minus its own: starts 0 and 4 with 10 points give parts of 4
                // and 6 points.
                partStarts[poly_count] = point_count;
                // Ensures no start is negative or larger than the next one, so every part length
                // computed below is zero or more.
                CheckPartStarts(partStarts);

                List<ShpPolyLine> polyArry = new List<ShpPolyLine>(poly_count);

                for (int polyIndex = 0; polyIndex < poly_count; polyIndex++) //逐条读取线
                {
                    int lineLength = partStarts[polyIndex + 1] - partStarts[polyIndex];
                    var points = new ShpPointD[lineLength];

                    // The points of all parts lie one after another in the record, so reading the
                    // parts in order consumes them in sequence.
                    for (int pointIndex = 0; pointIndex < lineLength; pointIndex++) //记录线的点
                    {
                        double x = br.ReadDouble(); //8位
                        double y = br.ReadDouble(); //8位
                        points[pointIndex] = new ShpPointD(x, y);
                    }
                    polyArry.Add(new ShpPolyLine(points, null));
                }
                // Math.Max keeps the stream from moving backwards when the stated length is
                // shorter than what was read.
                br.BaseStream.Position = Math.Max(record_end, br.BaseStream.Position); //略过Z M值

                var screen_multi_line = new ShpMultiPolyLine(polyArry, screen_line_box);
                screen_multi_line.CoordinateSystem = layer._CoordinateSystem;

                var print_multi_line = (ShpMultiPolyLine)screen_multi_line.ConvertToPrj();
                var center_multi_line = ShpLayerTools.GetCenterPoint(print_multi_line);

                layer.Records.Rows.Add(record_num, screen_multi_line, print_multi_line, center_multi_line);
            }
        }

        /// <summary>
        /// Reads polygon records like ReadShpPolyline, except that each ring drops its closing
        /// point.
        /// </summary>
        private static void ReadShpPolygon(BinaryReader br, ref Layer layer)
        {
            while (true)
            {
                int record_num;
                try
                {
                    record_num = OnChangeByteOrder(br.ReadInt32()); //读取4位数据，顺序读 记录号
                }
                catch (EndOfStreamException) //如果读到最后，将会触发EndOfStreamException
                {
                    break;
                }
                long record_end = OnChangeByteOrder(br.ReadInt32()) * 2L + br.BaseStream.Position; //读取4位 数据 记录内容长度(空间数据的二进制格式包含的字节数)


                if (br.ReadInt32() == 0) //4位 Null 类型说明 0：空
                {
                    layer.Records.Rows.Add(record_num, null, null);
                    continue;
                }


                double minX = br.ReadDouble(); // 8位
                double minY = br.ReadDouble(); // 8位 --
                double maxX = br.ReadDouble(); //8位
                double maxY = br.ReadDouble();

                var screen_line_box = new RectangleD(minX, maxX, minY, maxY);

                int poly_count = br.ReadInt32();//4位 线的数量
                int point_count = br.ReadInt32();//4位 点的数量
                CheckCounts(br, poly_count, point_count);

                int[] partStarts = new int[poly_count + 1];
                for (int i = 0; i < poly_count; i++)
                {
                    partStarts[i] = br.ReadInt32(); //读取每条线首点的位置  要计算线的点个数 需要 用start+len-1
                }
                partStarts[poly_count] = point_count;
                CheckPartStarts(partStarts);


                List<ShpPolygon> polyArry = new List<ShpPolygon>(poly_count);

                for (int polyIndex = 0; polyIndex < poly_count; polyIndex++) //逐条读取线
                {
                    int lineLength = partStarts[polyIndex + 1] - partStarts[polyIndex];
                    // A stored ring repeats its first point as its last, so only lineLength - 1
                    // points are kept and the final 16-byte x,y pair is skipped; a ring stored as
                    // 5 points becomes 4.
                    var points = new ShpPointD[lineLength - 1];

                    for (int pointIndex = 0; pointIndex < lineLength - 1; pointIndex++) //记录线的点
                    {
                        double x = br.ReadDouble(); //8位
                        double y = br.ReadDouble(); //8位
                        points[pointIndex] = new ShpPointD(x, y);
                    }
                    br.ReadBytes(16); //略过闭合的末点 16bytes

                    polyArry.Add(new ShpPolygon(points, null));
                }
                br.BaseStream.Position = Math.Max(record_end, br.BaseStream.Position); //略过Z M值

                var screen_multi_line = new ShpMultiPolygon(polyArry, screen_line_box, true);
                screen_multi_line.CoordinateSystem = layer._CoordinateSystem;

                var print_multi_line = (ShpMultiPolygon)screen_multi_line.ConvertToPrj();
                var center_multi_line = ShpLayerTools.GetCenterPoint(print_multi_line);

                layer.Records.Rows.Add(record_num, screen_multi_line, print_multi_line, center_multi_line);

            }
        }


        /// <summary>
        /// Reads the dBASE table at the shape file's path with its last four characters replaced by
        /// .dbf; without such a file the layer gets no attribute columns.
        /// </summary>
        private static void ReadDbf(ref Layer layer, string fileName)
        {
            string dbfPath = fileName.Substring(0, fileName.Length - 4) + ".dbf";
            if (File.Exists(dbfPath))
            {
                using (FileStream fileStream = new FileStream(dbfPath, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(fileStream))
                    {
                        reader.ReadByte(); //标识符--
                        reader.ReadByte(); //年--
                        reader.ReadByte(); //月--
                        reader.ReadByte(); //日--
                        // The 32-byte header holds a flag byte, three date bytes, the record
                        // count, the header length, the record length and 20 reserved bytes.
                        int recoed_count = reader.ReadInt32(); //4位 记录条数--
                        short offset = reader.ReadInt16(); //2位-字段描述则位置-此时的位置+32+32*n(字段个数)+1(void)+263--
                        reader.ReadInt16();  //2位-每一行的长度--
                        reader.ReadBytes(20);  //20位-保留位--

                        // The header length counts the 32-byte header, 32 bytes per field and one
                        // terminator byte, and the division drops the terminator: 3 fields give
                        // 129, and (129 - 32) / 32 = 3.
                        int filed_count = (offset - 32) / 32;
                        byte[] field_length = new byte[filed_count];

                        for (int i = 0; i < filed_count; i++)
                        {
                            // Each field descriptor is 32 bytes: an 11-byte name, a type byte, 4
                            // skipped bytes, the length, the decimal count and 14 skipped bytes.
                            byte[] nameBytes = reader.ReadBytes(11);

                            // Field names are decoded as GBK, and the NUL padding is removed.
                            string name = (Encoding.GetEncoding("GBK")).GetString(nameBytes).Trim('\0', ' ');
                            byte type = reader.ReadByte();

                            reader.ReadBytes(4); //内存地址-跳过
                            field_length[i] = reader.ReadByte(); //长度--
                            Byte decimalCount = reader.ReadByte();
                            reader.ReadBytes(14); //14位 长度 可能是工作ID 让光标移动到末尾


                            /*
                            ArcView GIS 3.0
                            F 浮点数（长度 0-20） 
                            L 逻辑类型 存储格式：
                            B BINARY 格式WCHAR
                            C CHAR 字符型
                            X 表达式 
                            N 长整形
                            D DATE 日期型
                            M MEMO 备注型
                            数据字段名的长度不得超过10个字节，当输入的字段名超过10个字节时系统将自动截取左边的10个字节作为该字段的名字。可以理想的字段名应该不长于8个字节并且只以汉字或字母开始。
                            表达式占用10字节
                            字符型最大长度为254
                            数值型（N）可表示整数和小数，当为整数时占4字节，当为小数时可存储16位数字，所以系统推荐数值型长度为16字节。 1 N数值型变成int或者double 
                            日期型（D）YYYYMMDD 
                            备注型占10字节，用来存储较大容量文本数据
                            位运算符（B）存储Double类型数据
                            逻辑性（L） 存储bool类型数据  ? or T 真值  F or f 假值 空格 未初始化 
                            
                             */
                            if (type == 67) //'C'
                            {
                                layer.AddField(name, typeof(string));
                                // Field i is expected at column 4 + i, after the four values each
                                // record row starts with, so AddField must append columns in field
                                // order.
                                layer.Records.Columns[4 + i].MaxLength = field_length[i];
                            }
                            else if (type == 78) //'N'
                            {
                                // An N field with zero decimal places becomes an int column, or a
                                // long column when it is 10 or more digits wide and so can hold
                                // values beyond int. Any decimal count above zero makes it a
                                // double column.
                                if (decimalCount == 0)
                                {
                                    layer.AddField(name, field_length[i] < 10 ? typeof(int) : typeof(long));
                                }
                                else // > 0
                                {
                                    layer.AddField(name, typeof(double));
                                }
                            }
                            else //其他类型当做String 处理
                            {
                                layer.AddField(name, typeof(string));
                                layer.Records.Columns[4 + i].MaxLength = field_length[i];
                            }
                        }

                        // Consumes the single terminator byte after the last descriptor.
                        reader.ReadByte();  //13个 0x0D--

                        // Rows are filled by position: the n-th dbf record goes into the n-th row
                        // the shape reader added, so the table must not hold more records than the
                        // .shp.
                        for (int recordIndex = 0; recordIndex < recoed_count; recordIndex++) //循环读取每行
                        {
                            // Skips the one-byte flag that comes before each record's field
                            // values.
                            reader.ReadByte();  //1位 空格 5672-7个--

                            for (int fIndex = 0; fIndex < filed_count; fIndex++) //循环读取每个字段
                            {
                                //非数值型 是都有固定位数 假设位数不够 也使用空格
                                //数值型 没有无实数 整数类型 所以没有固定位数

                                var value_bytes = reader.ReadBytes(field_length[fIndex]);

                                // Values are fixed-width text, and each field reads exactly its
                                // declared length; a wrong length shifts every later field and
                                // record.
                                if (layer.Records.Columns[fIndex + 4].DataType == typeof(int) || layer.Records.Columns[fIndex + 4].DataType == typeof(long))
                                {
                                    try
                                    {
                                        long int_value;
                                        // long.TryParse with default styles accepts the space
                                        // padding around the digits; a blank or non-numeric value
                                        // fails the parse, and the cell keeps what the row already
                                        // held.
                                        if (long.TryParse(Encoding.ASCII.GetString(value_bytes), out int_value))
                                        {
                                            layer.Records.Rows[recordIndex][fIndex + 4] = int_value;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            double db_value;
                                            if (double.TryParse(Encoding.ASCII.GetString(value_bytes), out db_value))
                                            {
                                                layer.Records.Rows[recordIndex][fIndex + 4] = db_value;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                else if (layer.Records.Columns[fIndex + 4].DataType == typeof(double))
                                {
                                    try
                                    {
                                        double db_value;
                                        // double.TryParse here follows the current culture's
                                        // number format; a value that fails to parse leaves the
                                        // cell unchanged.
                                        if (double.TryParse(Encoding.ASCII.GetString(value_bytes), out db_value))
                                        {
                                            layer.Records.Rows[recordIndex][fIndex + 4] = db_value;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else if (layer.Records.Columns[fIndex + 4].DataType == typeof(string))
                                {
                                    // Text fields are decoded as GBK and trimmed of their space
                                    // padding.
                                    layer.Records.Rows[recordIndex][fIndex + 4] = (Encoding.GetEncoding("GBK")).GetString(value_bytes).Trim();
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Multiplying by long operands keeps the byte estimate from overflowing int when the
        /// counts are large.
        /// </summary>
        private static void CheckCounts(BinaryReader br, int partCount, int pointCount)
        {
            long remaining = br.BaseStream.Length - br.BaseStream.Position;
            if (partCount < 0 || pointCount < 0 || partCount * 4L + pointCount * 16L > remaining)
            {
                throw new InvalidDataException("Invalid part or point count in shape record.");
            }
        }

        /// <summary>
        /// Walks neighbouring pairs including the final sentinel, so the last real start is also
        /// checked against the point count.
        /// </summary>
        private static void CheckPartStarts(int[] starts)
        {
            for (int i = 0; i < starts.Length - 1; i++)
            {
                if (starts[i] < 0 || starts[i] > starts[i + 1])
                {
                    throw new InvalidDataException("Invalid part index in shape record.");
                }
            }
        }

        /// <summary>
        /// Reverses the four bytes of a value that was read little-endian. temp holds the bytes
        /// from highest to lowest, and BitConverter on a little-endian machine reads temp[0] as the
        /// lowest byte, so 0x01020304 comes back as 0x04030201.
        /// </summary>
        private static int OnChangeByteOrder(int indata)
        {
            byte[] temp = new byte[4] { 0, 0, 0, (byte)(indata & 0xFF) };
            temp[2] = (byte)((indata & 0xFF00) >> 8);
            temp[1] = (byte)((indata & 0xFF0000) >> 16);
            temp[0] = (byte)((indata >> 24) & 0xFF);
            return BitConverter.ToInt32(temp, 0);
        }

    }




}
