using System.Drawing;
using Zenvitor.DraveVo.Resource;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// The images of the window, taken from ResourceCompress in double size when the screen is
    /// scaled beyond 150%.
    /// </summary>
    public class ResMgr
    {
        public static ResMgr Table { get; } = new ResMgr();

        private static readonly bool large = DpiHelper.ScaleX > 1.5f;

        private static Bitmap Pick(Bitmap normal, Bitmap large2x)
        {
            return large ? large2x : normal;
        }

        public Icon AppIcon => Properties.Resources.compress;
        public Bitmap AccountNormal { get; } = Pick(ResourceCompress.account_normal, ResourceCompress.account_normal_2x);
        public Bitmap AccountHover { get; } = Pick(ResourceCompress.account_hover, ResourceCompress.account_hover_2x);
        public Bitmap AccountDown { get; } = Pick(ResourceCompress.account_down, ResourceCompress.account_down_2x);
        public Bitmap MessageNormal { get; } = Pick(ResourceCompress.message, ResourceCompress.message_2x);
        public Bitmap MessageHover { get; } = Pick(ResourceCompress.message_hover, ResourceCompress.message_hover_2x);
        public Bitmap MessageDown { get; } = Pick(ResourceCompress.message_down, ResourceCompress.message_down_2x);
        public Bitmap ImageViewNormal { get; } = Pick(ResourceCompress.imageView, ResourceCompress.imageView_2x);
        public Bitmap ImageViewSlected { get; } = Pick(ResourceCompress.imageViewSelected, ResourceCompress.imageViewSelected_2x);
        public Bitmap VideoViewNormal { get; } = Pick(ResourceCompress.videoView, ResourceCompress.videoView_2x);
        public Bitmap VideoViewSelected { get; } = Pick(ResourceCompress.videoViewSelected, ResourceCompress.videoViewSelected_2x);
        public Bitmap PDFViewNormal { get; } = Pick(ResourceCompress.pdfView, ResourceCompress.pdfView_2x);
        public Bitmap PDFViewSelected { get; } = Pick(ResourceCompress.pdfViewSelected, ResourceCompress.pdfViewSelected_2x);
        public Bitmap OpenFolderNormal { get; } = Pick(ResourceCompress.btn_openfolder_normal, ResourceCompress.btn_openfolder_normal_2x);
        public Bitmap OpenFolderHover { get; } = Pick(ResourceCompress.btn_openfolder_hover, ResourceCompress.btn_openfolder_hover_2x);
        public Bitmap OpenFolderDown { get; } = Pick(ResourceCompress.btn_openfolder_down, ResourceCompress.btn_openfolder_down_2x);
        public Bitmap SelectFolderNormal { get; } = Pick(ResourceCompress.btn_selectfolder_normal, ResourceCompress.btn_selectfolder_normal_2x);
        public Bitmap SelectFolderHover { get; } = Pick(ResourceCompress.btn_selectfolder_hover, ResourceCompress.btn_selectfolder_hover_2x);
        public Bitmap SelectFolderDown { get; } = Pick(ResourceCompress.btn_selectfolder_down, ResourceCompress.btn_selectfolder_down_2x);
        public Bitmap VIP { get; } = Pick(ResourceCompress.VIP, ResourceCompress.VIP_2x);
        public Bitmap CloseNormal { get; } = ResourceCompress.close_normal;
        public Bitmap CloseHover { get; } = ResourceCompress.close_hover;
        public Bitmap CloseDown { get; } = ResourceCompress.close_down;
        public Bitmap ThumbNormal { get; } = Pick(ResourceCompress.thumb_large_normal, ResourceCompress.thumb_large_normal_x2);
        public Bitmap ThumbLine { get; } = Pick(ResourceCompress.thumb_line, ResourceCompress.thumb_line_x2);
        public Bitmap ImageTipArrow { get; } = Pick(ResourceCompress.arrow, ResourceCompress.arrow_2x);
        public Bitmap ImageTipArrow2 { get; } = Pick(ResourceCompress.arrow2, ResourceCompress.arrow2_2x);
        public Bitmap ImageTipArrow3 { get; } = Pick(ResourceCompress.arrow3, ResourceCompress.arrow3_2x);
        public Bitmap ImageTipImage { get; } = Pick(ResourceCompress.image_tip, ResourceCompress.image_tip_2x);
        public Bitmap VideoTipImage { get; } = Pick(ResourceCompress.video_tip, ResourceCompress.video_tip_2x);
        public Bitmap PdfTipImage { get; } = Pick(ResourceCompress.pdf_tip, ResourceCompress.pdf_tip_2x);
        public Bitmap RemoveListFileNormal { get; } = Pick(ResourceCompress.remove, ResourceCompress.remove_2x);
        public Bitmap RemoveListFileHover { get; } = Pick(ResourceCompress.remove_hover, ResourceCompress.remove_hover_2x);
    }
}
