/*
 * Keeps an undo-style list of bitmap copies for a PictureBox and lets the user draw pen strokes,
 * lines, ellipses, rectangles and text onto the newest copy with the mouse. The pic setter hooks
 * the control's mouse events. MouseDown appends a copy of the shown image through AddImage.
 * MouseMove previews shapes on the control surface or draws pen segments straight into that copy.
 * MouseUp commits the shape through img.g, or drops the copy again if the mouse never moved. All
 * state lives in the img struct, whose zoom fields map control coordinates to image pixels and are
 * recomputed by SetSizeModeToNormal or SetSizeModeToZoom whenever the base image changes; callers
 * follow progress through the Drawing, DrawEnded and MouseRightClicked events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;


namespace lanviNix {

    /// <summary>
    /// Images returned by GetImage and GetImages are the controller's own entries, which
    /// ImagesClear and DeleteImage dispose.
    /// </summary>
    public class PictureBoxDrawController {
        /// <summary>
        /// 우클릭 이벤트 델리게이트 입니다.
        /// </summary>
        public delegate void MouseRightClickedEventHandler();

        /// <summary>
        /// 우클릭 이벤트 처리기 입니다.
        /// </summary>
        private MouseRightClickedEventHandler MouseRightClickedEvent;

        /// <summary>
        /// 우클릭 이벤트 입니다.
        /// </summary>
        public event MouseRightClickedEventHandler MouseRightClicked {
            // The custom accessors combine handlers into the private field, so each raise site
            // copies the field into a local and null-checks it before calling.
            add { MouseRightClickedEvent = (MouseRightClickedEventHandler)Delegate.Combine(MouseRightClickedEvent, value); }
            remove { MouseRightClickedEvent = (MouseRightClickedEventHandler)Delegate.Remove(MouseRightClickedEvent, value); }
        }

        /// <summary>
        /// 그리기 이벤트 델리게이트 입니다.
        /// </summary>
        public delegate void DrawingEventHandler();

        /// <summary>
        /// 그리기 중 이벤트 입니다.
        /// </summary>
        public event DrawingEventHandler Drawing {
            add { DrawingEvent = (DrawingEventHandler)Delegate.Combine(DrawingEvent, value); }
            remove { DrawingEvent = (DrawingEventHandler)Delegate.Remove(DrawingEvent, value); }
        }

        /// <summary>
        /// Raised after each pen segment or shape preview in pic_MouseMove.
        /// </summary>
        private DrawingEventHandler DrawingEvent;

        /// <summary>
        /// 그리기 완료 이벤트 델리게이트 입니다.
        /// </summary>
        public delegate void DrawEndedEventHandler();

        /// <summary>
        /// 그리기 완료 이벤트 입니다.
        /// </summary>
        public event DrawEndedEventHandler DrawEnded {
            add { DrawEndedEvent = (DrawEndedEventHandler)Delegate.Combine(DrawEndedEvent, value); }
            remove { DrawEndedEvent = (DrawEndedEventHandler)Delegate.Remove(DrawEndedEvent, value); }
        }

        /// <summary>
        /// Raised after a shape is committed in img_Chart_MouseUp, and when DeleteImage removes the
        /// last remaining image.
        /// </summary>
        private DrawEndedEventHandler DrawEndedEvent;

        [AccessedThroughProperty("pic")]
        private PictureBox _pic;

        private PictureBox pic {
            get {
                return _pic;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // The three handlers are detached from the previous control before being attached
                // to the new one, so reassigning pic never leaves them on both controls or doubles
                // them; Synchronized makes the setter lock on the instance.
                MouseEventHandler value2 = img_Chart_MouseDown;
                MouseEventHandler value3 = pic_MouseMove;
                MouseEventHandler value4 = img_Chart_MouseUp;
                PictureBox pic = _pic;
                if (pic != null) {
                    pic.MouseDown -= value2;
                    pic.MouseMove -= value3;
                    pic.MouseUp -= value4;
                }
                _pic = value;
                pic = _pic;
                if (pic != null) {
                    pic.MouseDown += value2;
                    pic.MouseMove += value3;
                    pic.MouseUp += value4;
                }
            }
        }

        [AccessedThroughProperty("_txt")]
        private TextBox __txt;

        private TextBox _txt {
            get {
                return __txt;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Same rewiring as pic, for the text box's KeyDown and Leave handlers.
                KeyEventHandler value2 = txt_KeyDown;
                EventHandler value3 = txt_Leave;
                TextBox txt = __txt;
                if (txt != null) {
                    txt.KeyDown -= value2;
                    txt.Leave -= value3;
                }
                __txt = value;
                txt = __txt;
                if (txt != null) {
                    txt.KeyDown += value2;
                    txt.Leave += value3;
                }
            }
        }

        /// <summary>
        /// All drawing state lives here. Because Bit is a struct held in this field, it is changed
        /// in place through img.Member or ref locals; a copy taken into a local would not write
        /// back.
        /// </summary>
        private Bit img;

        /// <summary>
        /// None disables mouse drawing, and MouseDown records no history entry while it is set.
        /// </summary>
        private DrawMode _drawMode;

        private Pen _pen;

        private Color _color;

        private Font _font;

        public PictureBoxDrawController(PictureBox drawPictureBox) {
            
            _color = Color.Black;
            _font = new Font("굴림", 9f);
            // Copied before SetSizeModeToNormal clears (and disposes) the picture's image.
            Bitmap argBmp = drawPictureBox.Image != null ? new Bitmap(drawPictureBox.Image) : null;
            // Assigning pic hooks the mouse handlers. SetSizeModeToNormal then finds imgArr null
            // and runs SetClear, which resets img and empties the control.
            pic = drawPictureBox;
            SetSizeModeToNormal();
            _pen = new Pen(Color.Black, 3f) {
                EndCap = LineCap.Round
            };
            // Only when the control had an image is it reloaded from the copy as entry 0, which
            // also recomputes the zoom fields.
            if (argBmp != null) {
                SetClear();
                SetImage(argBmp);
            }
        }

        /// <summary>
        /// Created on first use, which also hooks its handlers through the _txt setter; it is added
        /// to pic.Parent only when a text-box shape is finished.
        /// </summary>
        private TextBox Txt {
            get {
                if (_txt == null) {
                    _txt = new TextBox();
                }
                return _txt;
            }
        }

        public int SelectedIndex {
            get {
                return img.Index;
            }
            set {
                // num is the last valid index, or null without an array, and flag is true only
                // when that last index is below the current Index. In every other case value is
                // applied, so callers must pass an index inside imgArr.
                int? num;
                if (img.imgArr == null) {
                    int? num2 = null;
                    num = num2;
                } else {
                    num = img.imgArr.Length - 1;
                }
                int? num3 = num;
                int index = img.Index;
                bool? flag;
                if (!num3.HasValue) {
                    bool? flag2 = null;
                    flag = flag2;
                } else {
                    flag = num3.GetValueOrDefault() < index;
                }
                bool? flag3 = flag;
                if (!flag3.GetValueOrDefault()) {
                    // Selecting also retargets img.g, so later drawing goes into the selected
                    // entry, and the control is repainted.
                    img.Index = value;
                    pic.Image = img.imgArr[value];
                    img.g = Graphics.FromImage(img.imgArr[value]);
                    pic.Refresh();
                }
            }
        }

        public DrawMode GetDrawMode() {
            return _drawMode;
        }

        public void SetDrawMode(DrawMode drawMode) {
            _drawMode = drawMode;
        }

        /// <summary>
        /// The controller takes ownership of pen: the previous pen is disposed here, and pen itself
        /// is disposed when it is replaced.
        /// </summary>
        public void SetPen(Pen pen) {
            if (_pen != null) {
                _pen.Dispose();
            }
            _pen = pen;
        }

        public void SetPenColor(Color color) {
            _pen.Color = color;
        }

        public void SetPenWidth(float width) {
            // The width passes through modCommon.Clamp with 1 and 100 as bounds.
            _pen.Width = modCommon.Clamp(width, 1f, 100f);
        }

        public void SetPenDashStyle(DashStyle dashStyle) {
            _pen.DashStyle = dashStyle;
        }

        public void SetColor(Color color) {
            // An empty colour falls back to black. The result feeds both the pen and the brush
            // that txt_KeyDown uses for text.
            _color = ((color == default(Color)) ? Color.Black : color);
            SetPenColor(_color);
        }

        public Image GetImage() {
            // The lookup of the current entry is delegated to modCommon.get.
            return modCommon.get(img.imgArr, img.Index);
        }

        public Image[] GetImages() {
            // Returns the live history array itself, not a copy, so its entries share the
            // controller's disposal.
            return img.imgArr;
        }

        public void SetPrevImage() {
            // Steps back only from index 1 or above, then re-selects through SelectedIndex to show
            // the entry and retarget img.g.
            if (img.Index > 0) {
                ref int index = ref img.Index;
                ref int reference = ref index;
                index = checked(reference - 1);
                SelectedIndex = img.Index;
            }
        }

        public void SetNextImage() {
            // UBound gives the last valid index, so Index stops at imgArr.Length - 1.
            if (img.Index < Information.UBound(img.imgArr, 1)) {
                ref int index = ref img.Index;
                ref int reference = ref index;
                index = checked(reference + 1);
                SelectedIndex = img.Index;
            }
        }

        public void SetRotate(RotateFlipType rotateType) {
            // The rotated copy becomes a new history entry after the current one and is shown at
            // once; the temporary bitmap can be disposed because AddImage stores its own copy.
            Image currentImg = img.imgArr[img.Index];
            Bitmap rotatedImg = new Bitmap(currentImg);
            rotatedImg.RotateFlip(rotateType);
            AddImage(rotatedImg, true);
            rotatedImg.Dispose();
            pic.Refresh();
        }

        public void SetResizeImage(Size settingFormSize) {
            // The resize form is created through modCommon.DllRef with a copy of the current image
            // and is then driven entirely by late binding. ShowDialog blocks until the form
            // closes; Accept and returnBmp are read afterwards.
            Image currentImg = img.imgArr[img.Index];
            // frmResizeImage
            var objFrm = modCommon.DllRef("pelnodexEMRNewViewer.dll", "FrmResizeImage", new object[] { new Bitmap(currentImg), false, 200 });
            ((Form)objFrm).Size = settingFormSize;
            NewLateBinding.LateCall(objFrm, null, "ShowDialog", new object[0], null, null, null, true);
            bool ok = Conversions.ToBoolean(NewLateBinding.LateGet(objFrm, null, "Accept", new object[0], null, null, null));
            Bitmap bmp = (Bitmap)NewLateBinding.LateGet(objFrm, null, "returnBmp", new object[0], null, null, null);
            // Only an accepted result is appended as a new, shown history entry; otherwise the
            // history is unchanged.
            if (ok) {
                AddImage(bmp, true);
                pic.Refresh();
            }
        }

        public object GetFont() {
            return _font;
        }

        public void SetFont(Font font) {
            _font = font;
        }

        /// <summary>
        /// Only Index and the shown image change here. Unlike SelectedIndex, this leaves img.g
        /// drawing into whichever entry it targeted before.
        /// </summary>
        public void SetFirst() {
            img.Index = 0;
            pic.Image = img.imgArr[img.Index];
        }

        /// <summary>
        /// Replaces the whole history with one copy of image at index 0, so image stays owned by
        /// the caller. SetPictureBoxSize then fits the control and recomputes the zoom fields for
        /// the new size.
        /// </summary>
        public void SetImage(Image image) {
            ImagesClear();
            img.imgArr[0] = new Bitmap(image);
            img.g = Graphics.FromImage(img.imgArr[0]);
            pic.Image = img.imgArr[0];
            SetPictureBoxSize();
        }

        public void SetSizeModeToNormal() {
            // With no array yet, SetClear runs first and calls back into this method through
            // SetPictureBoxSize. By then ImagesClear has created the array, so the second call
            // takes the else branch and the recursion stops.
            if (img.imgArr == null) {
                SetClear();
            } else if (img.imgArr != null) {
                // In normal mode the control takes the base image size (it keeps its own while there
                // is none), so the control and image coordinates are the same.
                pic.Size = (img.imgArr[0]?.Size) ?? pic.Size;
            }
            // Normal mode makes control and image coordinates identical: with a scale of 1 and a
            // zero margin, every Scaled property returns the raw value.
            pic.SizeMode = PictureBoxSizeMode.Normal;
            img.baseImageZoomScale = 1f;
            img.changedImageZoomScale = 1.0;
            img.zoomSize = default(Size);
        }

        public void SetSizeModeToZoom() {
            // Without an image, the mode and the zoom fields are left as they were.
            if (pic.Image != null) {
                // size is the image's displayed size inside the parent, as returned by
                // CsImageController.GetStretchAndScaleSize; the control then fills the parent and
                // zoom mode centres the image in it.
                Size size = CsImageController.GetStretchAndScaleSize(pic.Image.Size, pic.Parent.Size);
                pic.Size = pic.Parent.Size;
                pic.SizeMode = PictureBoxSizeMode.Zoom;
                // baseImageZoomScale is image pixels per screen pixel and changedImageZoomScale is
                // its inverse. Example: an 800x600 image shown at 400x300 gives 2 and 0.5.
                img.baseImageZoomScale = (float)((double)pic.Image.Size.Width / (double)size.Width);
                img.changedImageZoomScale = (double)size.Width / (double)pic.Image.Size.Width;
                // zoomSize is the centring margin converted to image pixels. With a 400x400 parent
                // it is ((400-400)*2/2, (400-300)*2/2) = (0, 100), so a click at control y 50, the
                // image's top edge, scales to 50*2-100 = 0.
                img.zoomSize = new Size(checked((int)Math.Round((double)((pic.Parent.Size.Width - size.Width) * img.baseImageZoomScale / 2f))), checked((int)Math.Round((double)((pic.Parent.Size.Height - size.Height) * img.baseImageZoomScale / 2f))));
            }
        }

        public void SetClear() {
            SetClear(false);
        }

        public void SetClear(bool setBaseImage) {
            SetClear(setBaseImage, default(Size));
        }

        /// <summary>
        /// All SetClear overloads end here. A non-default size resizes the control before the new
        /// base image is made, so setBaseImage uses the new size.
        /// </summary>
        public void SetClear(bool setBaseImage, Size size) {
            try {
                // Resetting img to its defaults zeroes Index, the drawing flags and the zoom
                // fields; SetPictureBoxSize at the end sets the zoom fields again.
                img = default(Bit);
                if (size != default(Size)) {
                    pic.Size = size;
                }
                ImagesClear();
                if (setBaseImage) {
                    // A blank bitmap the size of the control becomes entry 0. img.g targets the
                    // stored copy, so the white fill lands in the history entry and the temporary
                    // bitmap can be disposed.
                    Bitmap bmp = new Bitmap(pic.Width, pic.Height);
                    SetImage(bmp);
                    img.g.Clear(Color.White);
                    bmp.Dispose();
                    bmp = null;
                }
                SetPictureBoxSize();
            } catch (Exception ex) {
                // Any exception is recorded and cleared at once, so SetClear returns normally and
                // img may be left partly reset.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Starts a stroke. Right clicks are left to MouseUp, and DrawMode.None records nothing.
        /// </summary>
        private void img_Chart_MouseDown(object sender, MouseEventArgs e) {
            if (_drawMode != DrawMode.None && e.Button != MouseButtons.Right) {
                if (pic.Image == null) {
                    modCommon.Msg("이미지를 먼저 불러와야 합니다.");
                    return;
                }
                Bitmap copyImage = null;
                // The shown image is copied into a new history entry that the stroke will draw
                // into; MouseUp removes that entry again if the mouse never moves. AddImage stores
                // its own copy, so copyImage is disposed afterwards.
                using (Bitmap bitmap = new Bitmap(pic.Image)) {
                    copyImage = new Bitmap(bitmap);
                }
                AddImage(copyImage);
                copyImage.Dispose();
                // FirstClick tells the next left-button move to take its position as the shape's
                // start point.
                img.FirstClick = true;
            }
        }

        /// <summary>
        /// With no button down, point2 just follows the cursor, so the first pen segment starts
        /// where the press happened. With the left button held, any move away from point2 marks the
        /// stroke as drawn.
        /// </summary>
        private void pic_MouseMove(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Right) {
                if (e.Button == MouseButtons.Left) {
                    if (img.point2 != e.Location) {
                        img.DrawCheck = true;
                    }
                } else {
                    img.point2 = e.Location;
                }
                // Index 0 is the base image, so nothing is drawn until MouseDown has appended an
                // entry.
                if (img.Index != 0) {
                    // Turns the start point (sX, sY) and the cursor into a top-left corner with a
                    // non-negative size. Example: start (100, 50) and cursor (40, 80) take the
                    // second branch, giving X 40, Y 50, width 60 and height 30.
                    Action action = delegate {
                        if (img.sX <= (float)e.X & img.sY <= (float)e.Y) {
                            img.X = img.sX;
                            img.Y = img.sY;
                            img.width = (float)e.X - img.sX;
                            img.height = (float)e.Y - img.sY;
                        } else if (img.sX > (float)e.X & img.sY < (float)e.Y) {
                            img.X = e.X;
                            img.Y = img.sY;
                            img.width = img.sX - (float)e.X;
                            img.height = (float)e.Y - img.Y;
                        } else if (img.sX < (float)e.X & img.sY > (float)e.Y) {
                            img.X = img.sX;
                            img.Y = e.Y;
                            img.width = (float)e.X - img.sX;
                            img.height = img.sY - (float)e.Y;
                        } else {
                            img.X = e.X;
                            img.Y = e.Y;
                            img.width = img.sX - (float)e.X;
                            img.height = img.sY - (float)e.Y;
                        }
                    };
                    switch (_drawMode) {
                        case DrawMode.Pen: {
                            if (e.Button != MouseButtons.Left) {
                                break;
                            }
                            // Pen strokes go straight into the newest entry, as segments from the
                            // previous to the current cursor position scaled into image pixels.
                            // pic.Image is set to that entry so the strokes show.
                            img.point1 = img.point2;
                            img.point2 = e.Location;
                            pic.Image = img.imgArr[img.Index];
                            img.g.SmoothingMode = SmoothingMode.AntiAlias;
                            img.g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                            img.g.DrawLine(_pen, img.ScaledPoint1, img.ScaledPoint2);
                            DrawingEventHandler drawingEvent = DrawingEvent;
                            if (drawingEvent != null) {
                                drawingEvent();
                            }
                            break;
                        }
                        default:
                        {
                            // Modes other than these four draw nothing on move.
                            if (_drawMode != DrawMode.Line && _drawMode != DrawMode.Circle && _drawMode != DrawMode.Square && _drawMode != DrawMode.TextBox) {
                                break;
                            }
                            if (e.Button == MouseButtons.Left) {
                                // The start point is taken at the first move after the press, not
                                // at the press itself.
                                if (img.FirstClick) {
                                    pic.Image = img.imgArr[img.Index];
                                    img.sX = e.X;
                                    img.sY = e.Y;
                                    img.FirstClick = false;
                                }
                                // Shapes are only previewed while the button is held. The outline
                                // is drawn on the control surface after Refresh repaints the
                                // stored image, so each move replaces the previous outline and
                                // nothing reaches the bitmap until MouseUp.
                                Graphics g = pic.CreateGraphics();
                                pic.Refresh();
                                switch (_drawMode) {
                                    case DrawMode.Square:
                                        action();
                                        g.DrawRectangle(_pen, checked(new Rectangle((int)Math.Round((double)img.X), (int)Math.Round((double)img.Y), (int)Math.Round((double)img.width), (int)Math.Round((double)img.height))));
                                        break;
                                    case DrawMode.Circle:
                                        action();
                                        g.DrawEllipse(_pen, checked(new Rectangle((int)Math.Round((double)img.X), (int)Math.Round((double)img.Y), (int)Math.Round((double)img.width), (int)Math.Round((double)img.height))));
                                        break;
                                    case DrawMode.TextBox:
                                        action();
                                        g.DrawRectangle(_pen, checked(new Rectangle((int)Math.Round((double)img.X), (int)Math.Round((double)img.Y), (int)Math.Round((double)img.width), (int)Math.Round((double)img.height))));
                                        break;
                                    case DrawMode.Line:
                                        // Line previews use raw control coordinates; MouseUp takes
                                        // the image-pixel versions from the Scaled properties.
                                        img.X = img.sX;
                                        img.Y = img.sY;
                                        img.X2 = e.X;
                                        img.Y2 = e.Y;
                                        g.DrawLine(_pen, img.X, img.Y, img.X2, img.Y2);
                                        break;
                                }
                                g.Dispose();
                                DrawingEventHandler drawingEvent = DrawingEvent;
                                if (drawingEvent != null) {
                                    drawingEvent();
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void img_Chart_MouseUp(object sender, MouseEventArgs e) {
            // Releasing the right button only raises MouseRightClicked and never touches the
            // history.
            if (e.Button == MouseButtons.Right) {
                MouseRightClickedEventHandler mouseRightClickedEvent = MouseRightClickedEvent;
                if (mouseRightClickedEvent != null) {
                    mouseRightClickedEvent();
                }
            } else {
                // The shape from the last move is committed into the newest entry through img.g.
                // The Scaled properties apply the zoom scale and margin so it lands in image
                // pixels.
                if (img.DrawCheck) {
                    switch (_drawMode) {
                        case DrawMode.Square:
                            img.g.DrawRectangle(_pen, checked(new Rectangle((int)Math.Round((double)img.ScaledX), (int)Math.Round((double)img.ScaledY), (int)Math.Round((double)img.ScaledWidth), (int)Math.Round((double)img.ScaledHeight))));
                            break;
                        case DrawMode.Circle:
                            img.g.DrawEllipse(_pen, checked(new Rectangle((int)Math.Round((double)img.ScaledX), (int)Math.Round((double)img.ScaledY), (int)Math.Round((double)img.ScaledWidth), (int)Math.Round((double)img.ScaledHeight))));
                            break;
                        case DrawMode.Line:
                            img.g.DrawLine(_pen, img.ScaledX, img.ScaledY, img.ScaledX2, img.ScaledY2);
                            break;
                        case DrawMode.TextBox:
                            // Text mode commits nothing yet. It shows the shared text box over the
                            // drawn rectangle, with the font scaled by changedImageZoomScale so
                            // the typed text looks as large as it will in the image; Enter in
                            // txt_KeyDown draws it.
                            pic.Parent.Controls.Add(Txt);
                            Txt.BringToFront();
                            Txt.Text = "";
                            Txt.Font = new Font(_font.FontFamily, (float)((double)_font.Size * img.changedImageZoomScale));
                            Txt.Visible = true;
                            Txt.Location = checked(new Point((int)Math.Round((double)img.X), (int)Math.Round((double)img.Y)));
                            Txt.Width = checked((int)Math.Round((double)img.width));
                            Txt.Focus();
                            break;
                    }
                    pic.Refresh();
                    DrawEndedEventHandler drawEndedEvent = DrawEndedEvent;
                    if (drawEndedEvent != null) {
                        drawEndedEvent();
                    }
                    img.DrawCheck = false;
                } else if (_drawMode != DrawMode.None && img.Index > 0) {
                    ref int index = ref img.Index;
                    ref int reference = ref index;
                    index = checked(reference - 1);
                    ref Image[] imgArr = ref img.imgArr;
                    ref Image[] reference2 = ref imgArr;
                    imgArr = (Image[])Utils.CopyArray(reference2, new Image[checked(img.Index + 1)]);
                }
            }
        }

        /// <summary>
        /// Appends a copy of bmp after the current entry. Index grows by one, and CopyArray resizes
        /// the array to Index + 1, keeping earlier entries and dropping any beyond the new slot.
        /// Example: with Index 1 and three entries, the copy overwrites slot 2, the array keeps
        /// three slots, and img.g then draws into it.
        /// </summary>
        public void AddImage(Bitmap bmp, bool setImageToPictureBox = false) {
            ref int index = ref img.Index;
            ref int reference = ref index;
            index = checked(reference + 1);
            ref Image[] imgArr = ref img.imgArr;
            ref Image[] reference2 = ref imgArr;
            imgArr = (Image[])Utils.CopyArray(reference2, new Image[checked(img.Index + 1)]);
            img.imgArr[img.Index] = new Bitmap(bmp);
            img.g = Graphics.FromImage(img.imgArr[img.Index]);
            // Without setImageToPictureBox, the control keeps showing the previous image until
            // something else assigns pic.Image.
            if (setImageToPictureBox) {
                pic.Image = img.imgArr[img.Index];
            }
        }

        public void DeleteImage(int indexToDelete) {
            // A missing array and out-of-range indexes are ignored.
            if (img.imgArr != null && indexToDelete >= 0 && indexToDelete < img.imgArr.Length) {
                if (img.imgArr[indexToDelete] != null) {
                    img.imgArr[indexToDelete].Dispose(); // 메모리 해제
                }
                List<Image> imageList = new List<Image>(img.imgArr);
                imageList.RemoveAt(indexToDelete); // 지정된 인덱스의 이미지 삭제
                img.imgArr = imageList.ToArray(); // 배열 업데이트
                if (img.imgArr.Length == 0) {
                    // After the last entry is gone, the control is emptied and DrawEnded is
                    // raised; Index is left unchanged.
                    ClearPictureBox(pic);
                    DrawEndedEventHandler drawEndedEvent = DrawEndedEvent;
                    if (drawEndedEvent != null) {
                        drawEndedEvent();
                        return;
                    }
                } else {
                    // 삭제 작업 후 인덱스를 적절히 조정합니다.
                    if (img.Index >= img.imgArr.Length) {
                        img.Index = checked(img.imgArr.Length - 1); // 마지막 이미지 인덱스로 설정
                    }
                    // Index is pulled back only when it is past the end, so deleting the selected
                    // or an earlier entry makes Index name the entry that followed the selected
                    // one. SelectedIndex then shows that entry and retargets img.g.
                    SelectedIndex = img.Index;
                }
            }
        }

        /// <summary>
        /// The shown image is disposed before it is detached, so pb no longer refers to a disposed
        /// image.
        /// </summary>
        public void ClearPictureBox(PictureBox pb) {
            if (pb.Image != null) {
                pb.Image.Dispose();
            }
            pb.Image = (Image) null;
        }


        /// <summary>
        /// Disposes every stored entry and the shown image, then leaves a single empty slot at
        /// index 0, which is why SetImage can write there directly.
        /// </summary>
        private void ImagesClear() {
            if (img.imgArr != null) {
                foreach (Image image in img.imgArr) {
                    if (image != null) {
                        image.Dispose();
                    }
                }
            }
            if (pic.Image != null) {
                pic.Image.Dispose();
            }
            pic.Image = (Image) null;
            img.imgArr = new Image[1];
            img.Index = 0;
        }

        /// <summary>
        /// Keeps the current mode and only recomputes the control size and zoom fields for the
        /// current image.
        /// </summary>
        private void SetPictureBoxSize() {
            if (pic.SizeMode == PictureBoxSizeMode.Zoom) {
                SetSizeModeToZoom();
            } else {
                SetSizeModeToNormal();
            }
        }

        private void txt_KeyDown(object sender, KeyEventArgs e) {
            // Enter draws the text into the newest entry at the rectangle's scaled top-left
            // corner, one image pixel lower. It uses the unscaled _font because img.g works in
            // image pixels, and the brush uses _color.
            if (e.KeyCode == Keys.Return) {
                SolidBrush brush = new SolidBrush(_color);
                img.g.DrawString(Txt.Text, _font, brush, new PointF((float)checked((int)Math.Round((double)img.ScaledX)), (float)checked((int)Math.Round((double)(img.ScaledY + 1f)))));
                Txt.Visible = false;
                pic.Refresh();
            }
        }

        /// <summary>
        /// Leaving the box discards the text without drawing it.
        /// </summary>
        private void txt_Leave(object sender, EventArgs e) {
            Txt.Text = "";
            Txt.Visible = false;
        }

        public enum DrawMode {
            None = 0,
            Pen = 1,
            Line = 2,
            Circle = 3,
            Square = 4,
            TextBox = 100
        }

        /// <summary>
        /// The position fields hold control coordinates; the Scaled properties convert them for
        /// drawing into the image.
        /// </summary>
        private struct Bit {
            public Image[] imgArr;
            public Graphics g;
            public int Index;
            public bool DrawCheck;
            public Point point1;
            public Point point2;
            public bool FirstClick;
            public float sX;
            public float sY;
            public float X;
            public float Y;
            public float X2;
            public float Y2;
            public float width;
            public float height;
            public float baseImageZoomScale;
            public double changedImageZoomScale;
            /// <summary>
            /// The centring margin in image pixels, subtracted after scaling.
            /// </summary>
            public Size zoomSize;

            /// <summary>
            /// The conversions are checked, so a scaled value outside the int range throws
            /// OverflowException.
            /// </summary>
            public Point ScaledPoint1
            {
                get
                {
                    return checked(new Point((int)Math.Round((double)((float)point1.X * baseImageZoomScale - (float)zoomSize.Width)), (int)Math.Round((double)((float)point1.Y * baseImageZoomScale - (float)zoomSize.Height))));
                }
            }

            public Point ScaledPoint2
            {
                get
                {
                    return checked(new Point((int)Math.Round((double)((float)point2.X * baseImageZoomScale - (float)zoomSize.Width)), (int)Math.Round((double)((float)point2.Y * baseImageZoomScale - (float)zoomSize.Height))));
                }
            }

            public float ScaledX
            {
                get
                {
                    return X * baseImageZoomScale - (float)zoomSize.Width;
                }
            }

            public float ScaledX2
            {
                get
                {
                    return X2 * baseImageZoomScale - (float)zoomSize.Width;
                }
            }

            public float ScaledY
            {
                get
                {
                    return Y * baseImageZoomScale - (float)zoomSize.Height;
                }
            }

            public float ScaledY2
            {
                get
                {
                    return Y2 * baseImageZoomScale - (float)zoomSize.Height;
                }
            }

            /// <summary>
            /// Sizes are only scaled; the margin moves the corner, not the extent.
            /// </summary>
            public float ScaledWidth
            {
                get
                {
                    return width * baseImageZoomScale;
                }
            }

            public float ScaledHeight
            {
                get
                {
                    return height * baseImageZoomScale;
                }
            }
        }


    }
}
