/*
 * Probes a media file by running ffprobe twice and gathers what it learns into an AnalysisResults
 * object. That object also holds issues, info strings, per-frame byte positions and video
 * properties. MediaTools.MediaFileCheck first runs a bare probe and scans its error-stream text
 * for stream kinds and unsupported codecs; any error found there skips the second run. Otherwise a
 * second run asks for per-frame XML, and each video or audio frame line is split into key="value"
 * tokens that fill the frame rate, resolution, pixel format and frame positions. Conversion turns
 * a count of Unix seconds into a UTC DateTime.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Management;

namespace Valvinix.DL2.Tools
{
    /// <summary>
    /// Pairs one problem message with its severity; MediaFileCheck creates these through
    /// AnalysisResults.AddIssue.
    /// </summary>
    public class MediaIssue
    {
        private string issue;
        private MediaIssueSeverity severity;

        public MediaIssue(MediaIssueSeverity s, string i)
        {
            severity = s;
            issue = i;
        }

        public string Issue
        {
            get
            {
                return issue;
            }
            set
            {
                issue = value;
            }
        }

        public MediaIssueSeverity Severity
        {
            get
            {
                return severity;
            }
            set
            {
                severity = value;
            }
        }
    }

    /// <summary>
    /// Holds one free-text note added through AnalysisResults.AddInfo; MediaFileCheck itself adds
    /// none.
    /// </summary>
    public class MediaInfo
    {
        private string info;

        public MediaInfo(string i)
        {
            info = i;
        }

        public string Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }
    }

    /// <summary>
    /// Links a frame number to a byte position in the file, as read from ffprobe's pkt_pos; both
    /// are fixed once constructed, since only getters exist.
    /// </summary>
    public class FramePos
    {
        private Int32 num;
        private Int64 pos;

        public FramePos(Int32 n, Int64 p)
        {
            num = n;
            pos = p;
        }

        public Int32 GetFrameNum()
        {
            return num;
        }

        public Int64 GetFramePos()
        {
            return pos;
        }
    }

    /// <summary>
    /// Collects everything MediaFileCheck learns about one file. Lookups past the end return null,
    /// and position lookups return -1, instead of throwing. Every member that touches the lists
    /// throws once Dispose has set them to null.
    /// </summary>
    public class AnalysisResults : IDisposable
    {
        private string fileName;
        private List<MediaIssue> issues = new List<MediaIssue>();
        private List<MediaInfo> infos = new List<MediaInfo>();
        private List<FramePos> videoFrmPos = new List<FramePos>();
        private List<FramePos> audioFrmPos = new List<FramePos>();

        private Int32 verticalResolution;
        private Int32 horizontalResolution;
        private Int32 frameCount;
        private bool hasSound;
        private float frameRate;
        private string pixFormat;

        /// <summary>
        /// Starts with zero resolution, frame count and frame rate, no sound and an empty pixel
        /// format, so a file whose second probe never runs reports these values.
        /// </summary>
        public AnalysisResults(string filenameArg)
        {
            fileName = filenameArg;

            issues = new List<MediaIssue>();
            issues.Clear();
            infos = new List<MediaInfo>();
            infos.Clear();
            videoFrmPos = new List<FramePos>();
            videoFrmPos.Clear();
            audioFrmPos = new List<FramePos>();
            audioFrmPos.Clear();

            horizontalResolution = 0;
            verticalResolution = 0;
            frameCount = 0;
            frameRate = 0;
            hasSound = false;

            pixFormat = "";
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empties and drops each list; the null checks let a second call pass without error. The
        /// disposing flag is not consulted, as only managed lists are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (issues != null)
            {
                issues.Clear();
                issues = null;
            }
            if (infos != null)
            {
                infos.Clear();
                infos = null;
            }
            if (videoFrmPos != null)
            {
                videoFrmPos.Clear();
                videoFrmPos = null;
            }
            if (audioFrmPos != null)
            {
                audioFrmPos.Clear();
                audioFrmPos = null;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// Returns null for an index at or past the end, so a loop up to GetNumberOfIssues never
        /// sees null; a negative index still reaches the list indexer, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public MediaIssue GetIssue(int issueNum)
        {

            if (issueNum < issues.Count)
            {
                return issues[issueNum];
            }

            return null;
        }

        public void AddIssue(MediaIssueSeverity severity, string issueMsg)
        {
            MediaIssue l = new MediaIssue(severity, issueMsg);
            issues.Add(l);
        }

        public int GetNumberOfIssues
        {
            get
            {
                return issues.Count;
            }
        }

        public MediaInfo GetInfo(int infoNum)
        {
            if (infoNum < infos.Count)
            {
                return infos[infoNum];
            }

            return null;
        }

        public void AddInfo(string i)
        {
            MediaInfo l = new MediaInfo(i);
            infos.Add(l);
        }

        public int GetNumberOfInfos
        {
            get
            {
                return infos.Count;
            }
        }

        public void AddVideoFramePos(FramePos fp)
        {
            videoFrmPos.Add(fp);
        }

        /// <summary>
        /// The early check compares n with the number of stored entries, not with frame numbers,
        /// then searches linearly for the first entry whose number equals n. With entries numbered
        /// 0, 1, 2, asking for 2 returns the third position and asking for 3 returns -1 at once. A
        /// stored number at or above the entry count is never reached, and -1 also means no match.
        /// </summary>
        public Int64 GetVideoFramePos(int n)
        {
            if (n >= videoFrmPos.Count)
            {
                return -1;
            }

            for (int i = 0; i < videoFrmPos.Count; i++)
            {
                if (n == videoFrmPos[i].GetFrameNum())
                {
                    return videoFrmPos[i].GetFramePos();
                }
            }

            return -1;
        }

        public void AddAudioFramePos(FramePos fp)
        {
            audioFrmPos.Add(fp);
        }

        /// <summary>
        /// Works the same way as GetVideoFramePos; MediaFileCheck numbers audio entries with a
        /// running count of audio frame lines, so when every audio line carries pkt_pos, entry n
        /// has number n.
        /// </summary>
        public Int64 GetAudioFramePos(int n)
        {
            if (n >= audioFrmPos.Count)
            {
                return -1;
            }

            for (int i = 0; i < audioFrmPos.Count; i++)
            {
                if (n == audioFrmPos[i].GetFrameNum())
                {
                    return audioFrmPos[i].GetFramePos();
                }
            }

            return -1;
        }

        public Int32 VerticalResolution
        {
            get { return verticalResolution; }
            set { verticalResolution = value; }
        }

        public Int32 HorizontalResolution
        {
            get { return horizontalResolution; }
            set { horizontalResolution = value; }
        }

        public Int32 FrameCount
        {
            get { return frameCount; }
            set { frameCount = value; }
        }

        public bool HasSound
        {
            get { return hasSound; }
            set { hasSound = value; }
        }

        public float FrameRate
        {
            get { return frameRate; }
            set { frameRate = value; }
        }

        public string PixFormat
        {
            get { return pixFormat; }
            set { pixFormat = value; }
        }
    }

    public class MediaTools
    {
        /// <summary>
        /// Reports unsupported content as issues in the returned results rather than by throwing,
        /// so callers read the issues to learn whether the file was rejected; malformed ffprobe
        /// values still throw from the Substring and Convert calls.
        /// </summary>
        public static AnalysisResults MediaFileCheck(string mediaFile)
        {
            AnalysisResults results = new AnalysisResults(mediaFile);
            bool hasErrors = false;
            string standardError, standardOutput;

            string cmdline;
            string args;
            // The "\r\n" separator is listed before "\n" so a Windows line ending splits once, and
            // RemoveEmptyEntries drops blank lines.
            string[] delimiters = { "\r\n", "\n" };

            string[] standardErrorLines, standardOutputLines;

            cmdline = "ffprobe";

            // With only -hide_banner, ffprobe prints its stream summary to standard error, which
            // is why the first scan below reads that stream.
            const string argsSimpleAudioQuery = "-hide_banner ";
            // Asks for each frame's media type, packet duration, packet byte position, size, coded
            // picture number, pixel format and picture type, plus stream and tag entries, as XML;
            // the parsing below expects each frame element on one line.
            const string argsSimpleVideoQuery = "-hide_banner -show_entries frame=media_type,pkt_duration_time,pkt_pos,width,height,coded_picture_number,pix_fmt,pict_type -show_entries stream=index,codec_type -show_entries stream_tags -show_entries format_tags -of xml ";

            string fileName = mediaFile;

            // The file name is wrapped in double quotes so a path with spaces stays one argument.
            args = String.Format("{0}\"{1}\"", argsSimpleAudioQuery, fileName);

            standardOutput = CommandLineHelper.Run(cmdline, args, out standardError);

            // The first run's standard output is split too, but only its error lines are scanned.
            standardErrorLines = standardError.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            standardOutputLines = standardOutput.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            bool hasVideo = false;
            bool hasAudio = false;
            bool isProRes = false;
            bool isCineForm = false;
            bool isRLE = false;
            // Each flag is set on the first line that contains its word anywhere, in any case, so
            // a match inside a codec name, stream label or other text counts alike; the flags also
            // keep each unsupported-codec issue from being added more than once.
            foreach (string line in standardErrorLines)
            {
                if (!hasVideo && line.IndexOf("video", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    hasVideo = true;
                }
                if (!hasAudio && line.IndexOf("audio", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    hasAudio = true;
                }
                if (!isProRes && line.IndexOf("prores", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    isProRes = true;
                    results.AddIssue(MediaIssueSeverity.Error, "ProRes encoding is not supported");
                    hasErrors = true;
                }
                if (!isCineForm && line.IndexOf("cineform", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    isCineForm = true;
                    results.AddIssue(MediaIssueSeverity.Error, "CineForm encoding is not supported");
                    hasErrors = true;
                }
                if (!isRLE && line.IndexOf("msrle", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    isRLE = true;
                    results.AddIssue(MediaIssueSeverity.Error, "RLE encoding is not supported");
                    hasErrors = true;
                }
            }

            // A file with audio but no video is rejected; a file with neither sets no issue here
            // and goes on to the second probe.
            if (hasAudio)
            {
                results.HasSound = true;

                if (!hasVideo)
                {
                    results.AddIssue(MediaIssueSeverity.Error, "Audio only files not supported");
                    hasErrors = true;
                }
            }
            else
            {
                results.HasSound = false;
            }

            // Any error from the first scan skips the per-frame probe, leaving resolution, frame
            // rate, pixel format, frame count and positions at their constructor defaults.
            if (!hasErrors)
            {
                args = String.Format("{0}\"{1}\"", argsSimpleVideoQuery, fileName);
                standardOutput = CommandLineHelper.Run(cmdline, args, out standardError);
                standardErrorLines = standardError.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                standardOutputLines = standardOutput.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

                bool videoHasDuration = false;
                bool widthSet = false;
                bool heightSet = false;
                bool pixFormatSet = false;
                Int32 frameInfoIndex = 0;
                Int32 audioSampIndex = 0;
                bool firstIFrameProcessed = false;
                bool firstFrameIsIFrame = true;

                // CommandLineHelper.Run returns standard output, so the lines scanned here are the
                // second run's XML frame list; its error stream is split into lines but not read
                // further.
                foreach (string line in standardOutputLines)
                {
                    // Only lines holding both "frame" and a media kind are parsed; video is
                    // checked first, so a line mentioning both words is treated as video.
                    if (line.IndexOf("frame", StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        if (line.IndexOf("video", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            // Splitting on single spaces yields one key="value" token per
                            // attribute, plus the element name.
                            string[] attributes = line.Split(' ');
                            foreach (string attribute in attributes)
                            {
                                // Only the first video frame's duration sets the frame rate; later
                                // durations are ignored.
                                if (!videoHasDuration && attribute.IndexOf("pkt_duration_time", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    double fs;
                                    // Each value is read as the text between the first pair of
                                    // double quotes in a space-separated token, as in key="value".
                                    // A token without quotes makes Substring throw, and a text
                                    // that is not a number makes the Convert call throw. ffprobe
                                    // writes a dot as the decimal separator in every culture.
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    fs = Convert.ToDouble(attribute.Substring(valueStart, valueEnd - valueStart), System.Globalization.CultureInfo.InvariantCulture);
                                    // The rate is the inverse of the duration, and a zero duration
                                    // gives 1. For example, 0.040000 gives 25, written as 25.00,
                                    // and 0.033367 gives about 29.97, written as 29.97, so the
                                    // text round trip keeps two decimals. Both the formatting and
                                    // the parse use the current culture, so they agree on the
                                    // separator.
                                    fs = (fs != 0) ? (float)(1.0 / fs) : 1.0f;
                                    string fs2 = fs.ToString("00.00");
                                    results.FrameRate = (float)Convert.ToDouble(fs2);
                                    videoHasDuration = true;
                                }
                                else if (attribute.IndexOf("pkt_pos", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    // Stays -1 if the line has no coded_picture_number token, and
                                    // that -1 is then stored as the frame number.
                                    Int32 frameNumber = -1;
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    Int64 position = Convert.ToInt64(attribute.Substring(valueStart, valueEnd - valueStart));
                                    // The whole token list is searched again so the number is
                                    // found whichever side of pkt_pos it appears on.
                                    foreach (string otherAttribute in attributes)
                                    {
                                        if (otherAttribute.IndexOf("coded_picture_number", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                        {
                                            valueStart = otherAttribute.IndexOf('"') + 1;
                                            valueEnd = otherAttribute.IndexOf('"', valueStart);
                                            frameNumber = Convert.ToInt32(otherAttribute.Substring(valueStart, valueEnd - valueStart));
                                            // A coded picture number of 0 is kept only for the
                                            // first such frame; any later 0 is replaced by this
                                            // line's index among video frame lines. If a 0 appears
                                            // on the first video line and again on the seventh,
                                            // they are stored as 0 and 6.
                                            if (frameNumber == 0)
                                            {
                                                if (firstIFrameProcessed)
                                                {
                                                    frameNumber = frameInfoIndex;
                                                }
                                                firstIFrameProcessed = true;
                                            }
                                        }
                                    }
                                    FramePos fp = new FramePos(frameNumber, position);
                                    results.AddVideoFramePos(fp);
                                }
                                else if (!widthSet && attribute.IndexOf("width", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    // Only the first width and height are kept, so later frames
                                    // with other sizes do not change the reported resolution.
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    Int32 w = Convert.ToInt32(attribute.Substring(valueStart, valueEnd - valueStart));
                                    results.HorizontalResolution = w;
                                    widthSet = true;
                                }
                                else if (!heightSet && attribute.IndexOf("height", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    Int32 h = Convert.ToInt32(attribute.Substring(valueStart, valueEnd - valueStart));
                                    results.VerticalResolution = h;
                                    heightSet = true;
                                }
                                else if (firstFrameIsIFrame && attribute.IndexOf("pict_type", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    string pictType = attribute.Substring(valueStart, valueEnd - valueStart);
                                    if (!pictType.Equals("I", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        firstFrameIsIFrame = false;
                                    }
                                }
                                else if (!pixFormatSet && attribute.IndexOf("pix_fmt", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    // As with width, only the first frame's pixel format is
                                    // recorded.
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    string pixFormat = attribute.Substring(valueStart, valueEnd - valueStart);
                                    results.PixFormat = pixFormat;
                                    pixFormatSet = true;
                                }
                            }
                            // Counted for every video frame line, whether or not its tokens
                            // matched anything, so it serves both as the line index used above and
                            // as the frame count.
                            frameInfoIndex++;
                        }
                        else if (line.IndexOf("audio", StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            string[] attributes = line.Split(' ');
                            foreach (string attribute in attributes)
                            {
                                if (attribute.IndexOf("pkt_pos", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    // Audio positions are numbered by audioSampIndex, the count of
                                    // audio frame lines before this one, not by any value ffprobe
                                    // reports.
                                    int valueStart = attribute.IndexOf('"') + 1;
                                    int valueEnd = attribute.IndexOf('"', valueStart);
                                    Int64 position = Convert.ToInt64(attribute.Substring(valueStart, valueEnd - valueStart));
                                    FramePos fp = new FramePos(audioSampIndex, position);
                                    results.AddAudioFramePos(fp);
                                }
                            }
                            audioSampIndex++;
                        }
                    }
                }

                // FrameCount is the number of video frame lines seen, so 250 frame lines give 250.
                results.FrameCount = frameInfoIndex;
            }

            return results;
        }
    }

    public static class Conversion
    {
        internal static System.DateTime Time_T2DateTime(uint time_t)
        {
            // Converts seconds to 100-nanosecond ticks and adds the tick offset between the
            // file-time epoch and the Unix epoch, which gives the value FromFileTimeUtc expects.
            // For example, 0 maps to exactly that offset, the Unix epoch, and 60 adds 600,000,000
            // ticks, one minute later. A uint cannot be negative, and even its largest value stays
            // well inside a long.
            long utcFileTimeLong = 10000000L * time_t + 116444736000000000L;
            System.DateTime dateTime = DateTime.FromFileTimeUtc(utcFileTimeLong);

            return dateTime;
        }
    }
}
