/*
 * A custom Android layout that records microphone audio to an AAC file in the app's external files
 * directory, plays back that file or a URL, and hands the recorded bytes to the caller. Button
 * clicks toggle between recording and playback, and both paths meet in LoadRecording, which
 * prepares a MediaPlayer and sizes the seek bar to its duration. The `path` field is shared state:
 * InitializeRecorder and FillData set it, GetData reads it, and Clear empties it. The Run method
 * does two jobs: it is a main-thread ticker for elapsed recording time, and a background thread
 * that moves the seek bar during playback.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Com.Airbnb.Lottie;
using Java.IO;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using static Android.Media.MediaPlayer;
using Java.Lang;
using System.IO;
using Android.Media;
using Android;
using Android.Content.PM;
using Android.Provider;
using static Android.App.ActivityManager;
using Android.Net;
using Android.App;
using Android.Graphics;

namespace SolmeVik.Droid.Controls
{
    /// <summary>
    /// Implements IRunnable so that the same Run method can be posted to the handler or passed to a
    /// new Thread; the seek bar listener is this control itself.
    /// </summary>
    public class SmartVoiceRecorder: LinearLayout, IRunnable, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Bound to the main looper, so posted runs can update views while recording.
        /// </summary>
        private Handler mHandler;
        private bool IsRecording = false;        
        private MediaRecorder mRecorder;
        private MediaPlayer mPlayer;
        /// <summary>
        /// Set once playback has been paused by a button tap or by starting a seek-bar drag;
        /// PlaySong reads it to decide whether a tap starts playback.
        /// </summary>
        private bool _Pause = false;
        /// <summary>
        /// True while the user drags the seek bar, which ends the playback progress loop in Run.
        /// </summary>
        private bool _Tracking = false;
        /// <summary>
        /// True shows the playback controls and hides the record controls; false does the reverse
        /// and also hides the clear button.
        /// </summary>
        public bool IsMediaPlayer { set {
                if (value)
                {
                    btnPlay.Visibility = mSeekBar.Visibility = btnClear.Visibility = ViewStates.Visible;
                    btnRecord.Visibility = animationRecord.Visibility = ViewStates.Gone;
                }
                else
                {
                    btnPlay.Visibility = mSeekBar.Visibility = ViewStates.Gone;
                    btnRecord.Visibility = animationRecord.Visibility = ViewStates.Visible;
                    btnClear.Visibility = ViewStates.Gone;
                }
                 } }
        private string path = "";
        /// <summary>
        /// Read-only mode disables recording and hides the clear button; playback stays available.
        /// </summary>
        public bool IsEditable { set {
                btnRecord.Enabled = value;
                btnClear.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            } }
        /// <summary>
        /// Uptime in milliseconds when recording began, used as the base for the elapsed-time
        /// display.
        /// </summary>
        private long upTime = 0;
        Activity MainActivity;
        private CardView btnPlay;
        private CardView btnRecord;
        private CardView btnClear;
        private SmartTextView txtDuration;
        private SmartTextView txtSeekBarHint;
        private SeekBar mSeekBar;
        private LottieAnimationView animationRecord;
        private SmartImageView imgRecordStop;
        private SmartImageView imgPlayPause;
        /// <summary>
        /// The context must be an Activity, because permissions, files and error dialogs go through
        /// it; any failure in the cast or the inflation is swallowed and leaves the control empty.
        /// </summary>
        public SmartVoiceRecorder(Context context, Android.Util.IAttributeSet attrs):base(context,attrs)
        {
            try
            {
                MainActivity = (Activity)context;
                InitializeComponent();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Inflates the layout by resource name, wires the three click handlers and defaults `path`
        /// to a file named voicerecord.aac, which FillData(byte[]) writes into.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                View view;
                Android.Views.LayoutInflater inflater = (Android.Views.LayoutInflater)Context.GetSystemService("layout_inflater");
                view = inflater.Inflate(ResourcesUtils.GetIdentifier(Context, "ui_recorder", "layout"), null);
                mSeekBar = ResourcesUtils.FindViewById<SeekBar>(view, "seekBar");
                btnPlay = ResourcesUtils.FindViewById<CardView>(view, "btnPlay");
                txtDuration = ResourcesUtils.FindViewById<SmartTextView>(view, "txtDuration");
                txtSeekBarHint = ResourcesUtils.FindViewById<SmartTextView>(view, "txtSeekBarHint");
                btnRecord = ResourcesUtils.FindViewById<CardView>(view, "btnRecord");
                btnClear = ResourcesUtils.FindViewById<CardView>(view, "btnClear");
                animationRecord = ResourcesUtils.FindViewById<LottieAnimationView>(view, "animationRecord");
                imgRecordStop = ResourcesUtils.FindViewById<SmartImageView>(view, "imgRecordStop");
                imgPlayPause = ResourcesUtils.FindViewById<SmartImageView>(view, "imgPlayPause");
                mHandler = new Handler(Looper.MainLooper);
                btnRecord.Click += btnRecord_Click;
                btnPlay.Click += BtnPlay_Click;
                btnClear.Click += BtnClear_Click;                
                Java.IO.File filepath = MainActivity.GetExternalFilesDir(null);
                path = filepath.AbsolutePath + "/voicerecord.aac";
                mSeekBar.SetOnSeekBarChangeListener(this);
                this.AddView(view);
            }
            catch 
            {
            }
        }
        /// <summary>
        /// Call when the host goes away: it releases the player, removes any pending recording
        /// ticker and stops the recorder.
        /// </summary>
        public void OnDestroyed()
        {
            if (mPlayer!=null)
            {
                if (mPlayer.IsPlaying)
                    mPlayer.Stop();
                mPlayer.Release();
                mPlayer = null;
            }
            mHandler.RemoveCallbacks(this);
            StopRecording();
        }
        /// <summary>
        /// Stop throws if the recorder never captured data; that exception is swallowed so that
        /// Release in the finally block still runs.
        /// </summary>
        private void StopRecording()
        {
            if (mRecorder != null)
            {
                try
                {
                    mRecorder.Stop();
                }
                catch
                {
                }
                finally
                {
                    mRecorder.Release();
                    mRecorder = null;
                }
            }
        }
        /// <summary>
        /// Writes the given bytes to `path`, switches to playback mode and loads the file; null
        /// instead empties `path` and shows the record controls.
        /// </summary>
        public void FillData(byte[] soundData)
        {
            try
            {
                if (soundData != null)
                {
                    using (var fs = System.IO.File.Create(path))
                    {
                        fs.Write(soundData, 0, soundData.Length);
                        fs.Close();
                        btnPlay.Visibility = mSeekBar.Visibility = ViewStates.Visible;
                        btnRecord.Visibility = animationRecord.Visibility = ViewStates.Gone;
                        LoadRecording();
                    }
                }
                else
                {
                    path = string.Empty;
                    IsMediaPlayer = false;
                }
                
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(MainActivity, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Streams from a URL instead of a file and sets `path` to nothing. Prepare is synchronous,
        /// so the call blocks until the source can be read.
        /// </summary>
        public void FillData(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    if (mPlayer == null) mPlayer = new MediaPlayer();
                    btnPlay.Enabled = true;
                    btnPlay.Visibility = mSeekBar.Visibility = ViewStates.Visible;
                    btnRecord.Visibility = animationRecord.Visibility = ViewStates.Gone;
                    mPlayer = new MediaPlayer();
                    mPlayer.SetAudioAttributes(new AudioAttributes.Builder().SetContentType(Android.Media.AudioContentType.Music).Build());
                    mPlayer.SetDataSource(MainActivity, Android.Net.Uri.Parse(url));
                    mPlayer.Prepare();
                    mPlayer.SetVolume(0.5f, 0.5f);
                    mPlayer.Looping = false;
                    mSeekBar.Max = mPlayer.Duration;
                    // The rounded-up seconds are split into minutes and seconds; for example
                    // 125400 ms gives 126 s, shown as "2:06".
                    int time = (int)System.Math.Ceiling(mPlayer.Duration / 1000f);
                    int hour = time / 60;
                    time = time % 60;
                    if (txtDuration != null) txtDuration.Text = string.Format("{0:0}:{1:00}", hour, time);
                }
                else
                {
                    path = string.Empty;
                    IsMediaPlayer = false;
                }
            }
            catch (System.Exception ex)
            {
                UserInterfaceUtils.ShowError(MainActivity, ex, "Алдаа");
            }
        }
        /// <summary>
        /// Returns the file at `path` as bytes, or null when there is no path, the file is too
        /// large, or reading fails.
        /// </summary>
        public byte[] GetData()
        {
            byte[] gagnuud;
            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fs);
                        FileInfo fi = new FileInfo(path);
                        // 52428800 is 50 × 1024 × 1024 bytes; smaller files fit in the int cast
                        // that ReadBytes needs.
                        if (fi.Length < 52428800)
                        {
                            long numBytes = fi.Length;
                            gagnuud = br.ReadBytes((int)numBytes);
                            fs.Close();
                        }
                        else
                        {
                            UserInterfaceUtils.ShowWarning(MainActivity, "50 MB-с хэтэрсэн байна !", "Анхааруулга");
                            gagnuud = null;
                        }
                    }
                }
                else gagnuud = null;
            }
            catch(System.Exception ex)
            {
                UserInterfaceUtils.ShowError(MainActivity, ex, "Алдаа");
                gagnuud = null;
            }
            return gagnuud;
        }
        /// <summary>
        /// Only checks RECORD_AUDIO at runtime; the record button calls it on every start.
        /// </summary>
        private bool checkPermission()
        {
            return MainActivity.CheckSelfPermission(Manifest.Permission.RecordAudio) == Permission.Granted;
        }

        /// <summary>
        /// When the system says a rationale should be shown, the user is asked whether to open this
        /// app's settings page; otherwise the system permission dialog is requested with code 1.
        /// Either way, recording does not start here, and the next tap checks the permission again.
        /// </summary>
        private void requestPermission()
        {
            if (MainActivity.ShouldShowRequestPermissionRationale(Manifest.Permission.RecordAudio))
            {
                UserInterfaceUtils.ShowQuestion(MainActivity, "Дуу хураагуур ашиглах зөвшөөрөл өгөөгүй байна. Идэвхжүүлэх тохиргооны цонх нээх үү? Permissions => Microphone", "Дуу хураагуур ашиглах зөвшөөрөл хийгдээгүй байна", () =>
                {
                    var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                    var uri = Android.Net.Uri.FromParts("package", new ContextWrapper(MainActivity).PackageName, null);
                    intent.SetData(uri);
                    intent.AddFlags(ActivityFlags.NewTask);
                    Android.App.Application.Context.StartActivity(intent);
                });
            }
            else
            {
                MainActivity.RequestPermissions(new string[] { Manifest.Permission.RecordAudio }, 1);
            }
        }
        /// <summary>
        /// Points `path` at record.aac, so a new recording replaces the bytes GetData returns.
        /// </summary>
        private void InitializeRecorder()
        {            
            mRecorder = new MediaRecorder();
            mRecorder.SetAudioSource(AudioSource.Mic);
            mRecorder.SetOutputFormat(OutputFormat.AacAdts);
            Java.IO.File filepath = MainActivity.GetExternalFilesDir(null);
            path = filepath.AbsolutePath + "/record.aac";
            mRecorder.SetOutputFile(path);
            mRecorder.SetAudioEncoder(AudioEncoder.Aac);
            mRecorder.SetAudioEncodingBitRate(128000);
            // MediaRecorder needs the source, format, output file and encoder set in this order
            // before Prepare; this method only configures, and the click handler calls Prepare and
            // Start.
            mRecorder.SetAudioSamplingRate(96000);
               
        }       
        /// <summary>
        /// Preparing the player synchronously makes Duration valid, and the seek bar range is then
        /// in milliseconds.
        /// </summary>
        private void LoadRecording()
        {
            if (mPlayer == null) mPlayer = new MediaPlayer();
            btnPlay.Enabled = true;
            mSeekBar.Enabled = true;
            mPlayer.SetDataSource(path);
            mPlayer.Prepare();
            mPlayer.SetVolume(0.5f, 0.5f);
            mPlayer.Looping = false;
            mSeekBar.Max = mPlayer.Duration;
            // Duration is rounded up to whole seconds, for example 7200 ms gives 8 and "0:08", 42
            // s gives "0:42", and 125 s gives "2:05".
            int time = (int)System.Math.Ceiling(mPlayer.Duration / 1000f);
            if (time < 10)
            {
                txtDuration.Text = "0:0" + time.ToString();
            }
            else if (time < 60)
            {
                txtDuration.Text = "0:" + time.ToString();
            }
            else
            {
                txtDuration.Text = string.Format("{0:0}:{1:00}", time / 60, time % 60);
            }
        }
        /// <summary>
        /// Acts as a toggle. When the player is playing, PauseSong sets _Pause, so the start block
        /// is skipped and the flag is cleared at once. The next tap then finds it not playing with
        /// _Pause false, so playback resumes and a new progress thread starts.
        /// </summary>
        public void PlaySong()
        {
            try
            {
                bool isPlaying = mPlayer != null && mPlayer.IsPlaying;
                if (isPlaying)
                {
                    PauseSong();
                    imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPlay);
                }
                if (!_Pause)
                {
                    imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPause);
                    mPlayer.Start();
                    // Each start spawns a thread running Run, which keeps the seek bar moving
                    // until playback stops.
                    new Thread(this).Start();
                }
                if (_Pause) _Pause = false;
            }
            catch (System.Exception er)
            {
                UserInterfaceUtils.ShowError(MainActivity, er, "Алдаа");
            }
        }
        /// <summary>
        /// Moves the seek bar to the exact pause position, because the progress loop only updates
        /// about once a second.
        /// </summary>
        private void PauseSong()
        {
            mPlayer.Pause();
            _Pause = true;
            int progress = mPlayer.CurrentPosition;
            mSeekBar.SetProgress(progress, true);
        }
        /// <summary>
        /// Brings the control back to its empty record state and releases the player. The recording
        /// file stays on disk, but GetData returns null because `path` is emptied.
        /// </summary>
        public void Clear()
        {
            bool a;
            try
            {
                btnPlay.Visibility = mSeekBar.Visibility = ViewStates.Gone;
                btnRecord.Visibility = ViewStates.Visible;
                path = string.Empty;
                mSeekBar.SetProgress(0, false);
                txtDuration.Text = "0:00";
                animationRecord.Visibility = ViewStates.Visible;
                imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPlay);
                btnClear.Visibility = ViewStates.Gone;
                a = mPlayer != null;
                if (a)                
                {
                    mPlayer.Stop();
                    mPlayer.Release();
                    mPlayer = null;
                }
            }
            catch (System.Exception err)
            {
                UserInterfaceUtils.ShowError(MainActivity, err, "Алдаа");
            }
        }
        private void BtnClear_Click(object sender, EventArgs e)
        {
            Clear();
        }
        /// <summary>
        /// The first tap starts recording, and the next tap stops it, switches to playback mode and
        /// loads the file just written.
        /// </summary>
        private void btnRecord_Click(object sender, EventArgs e)
        {
            try
            {
                bool a;
                if (!IsRecording)
                {
                    a = checkPermission();
                    if (a)
                    {
                        //start recording
                        upTime = SystemClock.UptimeMillis();
                        InitializeRecorder();
                        mRecorder.Prepare();
                        mRecorder.Start();
                        animationRecord.PlayAnimation();                        
                        imgRecordStop.SetImageResource(Resource.Drawable.ic_stop);
                        IsRecording = true;
                        // A zero delay starts the elapsed-time ticker; Run posts itself again on
                        // every pass while IsRecording is true.
                        mHandler.PostDelayed(this, 0);                        
                    }
                    else
                    {
                        requestPermission();
                    }
                }
                else
                {
                    // The ticker is removed before IsRecording is cleared, so no pending run
                    // overwrites the final duration that LoadRecording sets.
                    mHandler.RemoveCallbacks(this);
                    mRecorder.Stop();
                    animationRecord.PauseAnimation();
                    IsMediaPlayer = true;
                    imgRecordStop.SetImageResource(Resource.Drawable.abc_ic_voice_search_api_material);
                    IsRecording = false;
                    LoadRecording();
                }
            }
            catch (System.Exception err)
            {
                UserInterfaceUtils.ShowError(MainActivity, err, "Алдаа");
            }
           
        }       
        private void BtnPlay_Click(object sender, EventArgs e)
        {
            PlaySong();
        }
        /// <summary>
        /// While recording, this runs on the main thread, shows elapsed uptime as minutes and
        /// seconds (for example 75000 ms shows "1:15") and schedules itself again. Otherwise it
        /// runs on the playback thread and samples the position once a second until playback stops,
        /// reaches the duration, or a drag begins.
        /// </summary>
        public void Run()
        {
            if (IsRecording)
            {
                long miliSec = SystemClock.UptimeMillis() - upTime;
                int time2 = (int)miliSec / 1000;
                int hour = time2 / 60;
                time2 = time2 % 60;
                if (txtDuration != null)
                {
                    txtDuration.Text = string.Format("{0:0}:{1:00}", hour, time2);
                }
                mHandler.PostDelayed(this, 0);
                return;
            }
            int time = mPlayer.CurrentPosition;
            int duration = mPlayer.Duration;
            while (mPlayer != null && mPlayer.IsPlaying && time < duration && !_Tracking)
            {
                try
                {
                    Thread.Sleep(1000);
                    time = mPlayer.CurrentPosition;
                }
                catch (InterruptedException)
                {
                    return;
                }
                catch (System.Exception)
                {
                    return;
                }
                mSeekBar.SetProgress(time, true);
            }
        }
        /// <summary>
        /// Shows the position as a time label and slides the hint so it follows the thumb. For
        /// example, with a width of 500, thumb offset 20, hint width 60 and the bar at 50%, xPos is
        /// 230 and the hint X is the bar X plus 20 + 230 − 10 − 15.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            int time = (int)System.Math.Ceiling(progress / 1000f);
            int hour = time / 60;
            time = time % 60;
            if (txtSeekBarHint != null)
            {
                txtSeekBarHint.Text = string.Format("{0:0}:{1:00}", hour, time);
            }
            double percent = (double)progress / (double)((ProgressBar)seekBar).Max;
            int thumbDist = seekBar.ThumbOffset;
            int i1 = seekBar.Width;
            int xPos = (int)System.Math.Round(percent * (i1 - 2 * thumbDist));
            int lola = ((View)txtSeekBarHint).Width;
            ((View)txtSeekBarHint).SetX((float)(thumbDist + seekBar.GetX() + xPos - System.Math.Round(percent * thumbDist) - System.Math.Round(percent * lola / 2)));
            // Progress that arrives while the player has stopped without a pause, such as after
            // playback ends on its own, returns the bar to zero and shows the play icon; _Pause
            // set by a drag keeps this from firing while the user scrubs.
            if (progress > 0 && mPlayer != null && !mPlayer.IsPlaying && !_Pause)
            {
                ((ProgressBar)seekBar).SetProgress(0, true);
                imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPlay);
                _Pause = false;
            }
        }

       
        /// <summary>
        /// Pauses playback for the whole drag and sets _Tracking so the progress thread stops
        /// updating the bar.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStartTrackingTouch(SeekBar seekBar)
        {
            txtSeekBarHint.Visibility = ViewStates.Visible;
            _Pause = true;
            bool a = mPlayer != null;
            if (a)
            {
                mPlayer.Pause();
            }
            imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPlay);
            _Tracking = true;
        }

        /// <summary>
        /// Releasing at exactly the duration resets to the start. Any other position seeks there,
        /// and if the player is stopped it clears _Pause so that PlaySong resumes playback instead
        /// of treating the tap as a pause.
        /// </summary>
        void SeekBar.IOnSeekBarChangeListener.OnStopTrackingTouch(SeekBar seekBar)
        {
            txtSeekBarHint.Visibility = ViewStates.Gone;
            if (mPlayer != null)
            {
                if (mPlayer.Duration == ((ProgressBar)seekBar).Progress)
                {
                    ((ProgressBar)seekBar).SetProgress(0, true);
                    imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPlay);
                    _Pause = false;
                }
                else
                {
                    mPlayer.SeekTo(((ProgressBar)seekBar).Progress);
                    if (!mPlayer.IsPlaying)
                    {
                        _Pause = false;
                        PlaySong();
                    }
                    imgPlayPause.SetImageResource(Android.Resource.Drawable.IcMediaPause);
                }
            }
            _Tracking = false;
        }
    }
}
