/*
 * Holds a SyFormFun row as a DataObject: a toolbar function for one form and grid, with its own
 * text, image name, function code and authorization flag.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体工具条按钮（表 SyFormFun）：按窗体、Grid 覆盖 SyFun 的文字、图片和功能码
    /// </summary>
    public class SyFormFunEx : DataObject<SyFormFunEx>
    {
        public int FunID { get; set; }

        public int FormID { get; set; }

        public int GridID { get; set; }

        public string Text { get; set; }

        public string ImageName { get; set; }

        public string FunCode { get; set; }

        public bool IsAuthorzation { get; set; }
    }
}
