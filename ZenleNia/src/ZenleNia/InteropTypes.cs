/*
 * Collects the results of analysing one media file: its name, a growing list of issues that each
 * carry a severity, a list of informational messages, and scalar values for resolution, frame
 * count, frame rate and sound. Issues and infos cannot change once built. ManagedAnalysisResults
 * creates them itself through AddIssue and AddInfo, and callers read them back by count and
 * zero-based index. Each public type here can only be created through its argument-taking
 * constructor, because its parameterless constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace ZenleNia
{
    //----------------------------------------------------------------------------------------
    // Publically visible types.
    //----------------------------------------------------------------------------------------

    public class ManagedMpegIssue
    {
        /// <summary>
        /// The values are ordered by sign: Error is below zero, Success is zero and Warning is
        /// above zero.
        /// </summary>
        public enum SeverityDegree
        {
            Error = -1,
            Success = 0,
            Warning = 1
        }

        /// <summary>
        /// Hidden (private) constructor to make standard construction impossible.
        /// </summary>
        private ManagedMpegIssue()
            : base()
        {
            severity = SeverityDegree.Error;
            message = null;
        }

        /// <summary>
        /// Constructor for business logic usage.
        /// </summary>
        public ManagedMpegIssue(SeverityDegree severityArg, string messageArg)
            : base()
        {
            // Both arguments are stored as given, and there are no setters; a null message is kept
            // and returned as null by Message.
            severity = severityArg;
            message = messageArg;
        }

        public SeverityDegree Severity
        {
            get
            {
                return severity;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
        }

        private SeverityDegree severity;

        private string message;
    };

    public class ManagedMpegInfo
    {
        /// <summary>
        /// Hidden (private) constructor to make standard construction impossible.
        /// </summary>
        private ManagedMpegInfo()
            : base()
        {
            message = null;
        }

        /// <summary>
        /// Constructor for business logic usage.
        /// </summary>
        public ManagedMpegInfo(string messageArg)
            : base()
        {
            message = messageArg;
        }

        public string Message
        {
            get
            {
                return message;
            }
        }

        private string message;
    };

    public class ManagedAnalysisResults
    {
        // no default constructor - filename must always be set
        private ManagedAnalysisResults()
        {
        }

        /// <summary>
        /// Both lists start empty and the integer and bool fields start at zero or false; frameRate
        /// is not set here, so it keeps the float default of 0 until SetFrameRate is called.
        /// </summary>
        public ManagedAnalysisResults(string filenameArg)
        {
            fileName = filenameArg;
            issues = new List<ManagedMpegIssue>();
            infos = new List<ManagedMpegInfo>();
            verticalResolution = 0;
            horizontalResolution = 0;
            frameCount = 0;
            hasSound = false;
        }

        public int NumberOfIssues
        {
            get
            {
                return issues.Count;
            }
        }

        public int NumberOfInfos
        {
            get
            {
                return infos.Count;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Reads from the list filled by AddIssue, in insertion order; an index outside 0 to
        /// NumberOfIssues - 1 throws ArgumentOutOfRangeException from the List indexer.
        /// </summary>
        public ManagedMpegIssue GetIssue(int issueNum)
        {
            return issues[issueNum];
        }

        /// <summary>
        /// Works like GetIssue but over the infos list, with a valid range of 0 to NumberOfInfos -
        /// 1.
        /// </summary>
        public ManagedMpegInfo GetInfo(int infoNum)
        {
            return infos[infoNum];
        }

        /// <summary>
        /// Wraps the pair in a new ManagedMpegIssue and appends it, so GetIssue(NumberOfIssues - 1)
        /// returns it right afterwards; duplicate entries are kept.
        /// </summary>
        public void AddIssue(ManagedMpegIssue.SeverityDegree severity, string msg)
        {
            issues.Add(new ManagedMpegIssue(severity, msg));
        }

        public void AddInfo(string msg)
        {
            infos.Add(new ManagedMpegInfo(msg));
        }

        /// <summary>
        /// The resolutions and the frame count are stored exactly as given, with no range check,
        /// and read 0 until their setter is called.
        /// </summary>
        public Int32 GetVerticalResolution()
        {
            return verticalResolution;
        }

        public void SetVerticalResolution(int newResolution)
        {
            verticalResolution = newResolution;
        }

        public Int32 GetHorizontalResolution()
        {
            return horizontalResolution;
        }

        public void SetHorizontalResolution(int newResolution)
        {
            horizontalResolution = newResolution;
        }

        public Int32 GetFrameCount()
        {
            return frameCount;
        }

        public void SetFrameCount(int newFrameCount)
        {
            frameCount = newFrameCount;
        }

        /// <summary>
        /// The U1 marshalling makes this bool cross into native code as a single byte; SetHasSound
        /// uses the same form for its argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean HasSound()
        {
            return hasSound;
        }

        public void SetHasSound([MarshalAs(UnmanagedType.U1)] Boolean newHasSound)
        {
            hasSound = newHasSound;
        }

        public float GetFrameRate()
        {
            return frameRate;
        }

        public void SetFrameRate(float newFrameRate)
        {
            frameRate = newFrameRate;
        }

        private string fileName;

        private List<ManagedMpegIssue> issues;

        private List<ManagedMpegInfo> infos;

        private Int32 verticalResolution, horizontalResolution, frameCount;

        private Boolean hasSound;

        private float frameRate;
    }
}
