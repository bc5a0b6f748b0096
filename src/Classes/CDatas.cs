/*
 * Holds one flat set of view-bound values: strings for readings, two int counters and five bool
 * switches, each in a private field behind a public property. Every setter stores the field first
 * and then raises PropertyChanged with the property's own name, so a handler that reads the
 * property back sees the new value. There is no shared state beyond the fields and the one event,
 * and no call order is needed. Values start as null, 0 or false until first assigned.
 */
using System.ComponentModel;

namespace AntennaCtrCenter.Classes
{
    /// <summary>
    /// The data shown in the main window and its pages. Each setter raises PropertyChanged with its
    /// own name, so bound views refresh on every assignment, even when the value has not changed.
    /// </summary>
    public class CDatas : INotifyPropertyChanged
    {
        /// <summary>
        /// Null while nothing subscribes, which is why each setter uses ?.Invoke. Handlers run
        /// synchronously on the thread that performs the assignment, before the setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing fields are private, so the property is the only way to change a value and notify
        /// listeners. Each string field stays null until its setter first runs.
        /// </summary>
        private string _antennaStatus;
        public string AntennaStatus
        {
            get { return _antennaStatus; }
            // The name string passed to PropertyChangedEventArgs must match the property name
            // exactly. A listener that filters by name misses a change whose string differs, and
            // renaming a property without its string still compiles.
            set { _antennaStatus = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AntennaStatus")); }
        }

        private string _agc;
        public string AGC
        {
            get { return _agc; }
            set { _agc = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AGC")); }
        }

        private string _recvMsgType;
        public string RecvMsgType
        {
            get { return _recvMsgType; }
            set { _recvMsgType = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RecvMsgType")); }
        }

        /// <summary>
        /// AzBP, ElBP and RollBP are three independent properties with their own fields and
        /// notifications. Setting one raises no event for the others, so a view showing the group
        /// needs each one assigned.
        /// </summary>
        private string _azBP;
        public string AzBP
        {
            get { return _azBP; }
            set { _azBP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AzBP")); }
        }

        private string _elBP;
        public string ElBP
        {
            get { return _elBP; }
            set { _elBP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ElBP")); }
        }

        private string _rollBP;
        public string RollBP
        {
            get { return _rollBP; }
            set { _rollBP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RollBP")); }
        }

        /// <summary>
        /// AzB, ElB and RollB repeat the names above without the trailing P but share nothing with
        /// them: assigning AzBP leaves AzB unchanged and unnotified.
        /// </summary>
        private string _azB;
        public string AzB
        {
            get { return _azB; }
            set { _azB = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AzB")); }
        }

        private string _elB;
        public string ElB
        {
            get { return _elB; }
            set { _elB = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ElB")); }
        }

        private string _rollB;
        public string RollB
        {
            get { return _rollB; }
            set { _rollB = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RollB")); }
        }

        /// <summary>
        /// PolP and Pol, like PolErr below, are kept as separate strings. No setter derives one
        /// from another, so any relation between them is kept by whoever assigns them.
        /// </summary>
        private string _polP;
        public string PolP
        {
            get { return _polP; }
            set { _polP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PolP")); }
        }

        private string _pol;
        public string Pol
        {
            get { return _pol; }
            set { _pol = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Pol")); }
        }

        private string _polErr;
        public string PolErr
        {
            get { return _polErr; }
            set { _polErr = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PolErr")); }
        }

        /// <summary>
        /// The four Speed properties and the four ending in P that follow are eight separate slots.
        /// Each assignment raises exactly one event, so updating a group of four raises four
        /// events.
        /// </summary>
        private string _speedAz;
        public string SpeedAz
        {
            get { return _speedAz; }
            set { _speedAz = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedAz")); }
        }

        private string _speedEl;
        public string SpeedEl
        {
            get { return _speedEl; }
            set { _speedEl = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedEl")); }
        }

        private string _speedRoll;
        public string SpeedRoll
        {
            get { return _speedRoll; }
            set { _speedRoll = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedRoll")); }
        }

        private string _speedPol;
        public string SpeedPol
        {
            get { return _speedPol; }
            set { _speedPol = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedPol")); }
        }

        private string _speedAzP;
        public string SpeedAzP
        {
            get { return _speedAzP; }
            set { _speedAzP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedAzP")); }
        }

        private string _speedElP;
        public string SpeedElP
        {
            get { return _speedElP; }
            set { _speedElP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedElP")); }
        }

        private string _speedRollP;
        public string SpeedRollP
        {
            get { return _speedRollP; }
            set { _speedRollP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedRollP")); }
        }

        private string _speedPolP;
        public string SpeedPolP
        {
            get { return _speedPolP; }
            set { _speedPolP = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SpeedPolP")); }
        }

        /// <summary>
        /// The Sate values are all strings, including SateLongitude, SateAzG and SateElG. Nothing
        /// here parses or checks them, so any text assigned is stored and passed on as it is.
        /// </summary>
        private string _sateName;
        public string SateName
        {
            get { return _sateName; }
            set { _sateName = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SateName")); }
        }

        private string _sateLongitude;
        public string SateLongitude
        {
            get { return _sateLongitude; }
            set { _sateLongitude = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SateLongitude")); }
        }

        private string _satePolMode;
        public string SatePolMode
        {
            get { return _satePolMode; }
            set { _satePolMode = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SatePolMode")); }
        }

        private string _sateAzG;
        public string SateAzG
        {
            get { return _sateAzG; }
            set { _sateAzG = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SateAzG")); }
        }

        private string _sateElG;
        public string SateElG
        {
            get { return _sateElG; }
            set { _sateElG = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SateElG")); }
        }

        /// <summary>
        /// DVBFre, DVBSr and DVBLostErrCount are strings, not numbers, so a count kept here cannot
        /// be incremented in place. The caller builds the new text and assigns it.
        /// </summary>
        private string _dvbFre;
        public string DVBFre
        {
            get { return _dvbFre; }
            set { _dvbFre = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DVBFre")); }
        }

        private string _dvbSr;
        public string DVBSr
        {
            get { return _dvbSr; }
            set { _dvbSr = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DVBSr")); }
        }

        private string _dvbLostErrCount;
        public string DVBLostErrCount
        {
            get { return _dvbLostErrCount; }
            set { _dvbLostErrCount = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DVBLostErrCount")); }
        }

        /// <summary>
        /// DVBXINBIAO and DVBRECVMODE keep their names as written. The event strings repeat those
        /// names in the same capitals, and a listener comparing names exactly relies on that case.
        /// </summary>
        private string _dvbxinbiao;
        public string DVBXINBIAO
        {
            get { return _dvbxinbiao; }
            set { _dvbxinbiao = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DVBXINBIAO")); }
        }

        private string _dvbrecvmode;
        public string DVBRECVMODE
        {
            get { return _dvbrecvmode; }
            set { _dvbrecvmode = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DVBRECVMODE")); }
        }

        /// <summary>
        /// The nine Mems properties are separate slots with no shared setter. Refreshing all of
        /// them from one source means nine assignments and nine events, in the order they are
        /// written.
        /// </summary>
        private string _memsStatus;
        public string MemsStatus
        {
            get { return _memsStatus; }
            set { _memsStatus = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsStatus")); }
        }

        private string _memsLongitude;
        public string MemsLongitude
        {
            get { return _memsLongitude; }
            set { _memsLongitude = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsLongitude")); }
        }

        private string _memsLatitude;
        public string MemsLatitude
        {
            get { return _memsLatitude; }
            set { _memsLatitude = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsLatitude")); }
        }

        private string _memsHeight;
        public string MemsHeight
        {
            get { return _memsHeight; }
            set { _memsHeight = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsHeight")); }
        }

        private string _memsHead;
        public string MemsHead
        {
            get { return _memsHead; }
            set { _memsHead = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsHead")); }
        }

        private string _memsPitch;
        public string MemsPitch
        {
            get { return _memsPitch; }
            set { _memsPitch = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsPitch")); }
        }

        private string _memsRoll;
        public string MemsRoll
        {
            get { return _memsRoll; }
            set { _memsRoll = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsRoll")); }
        }

        private string _memsLostCount;
        public string MemsLostCount
        {
            get { return _memsLostCount; }
            set { _memsLostCount = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsLostCount")); }
        }

        private string _memsTemp;
        public string MemsTemp
        {
            get { return _memsTemp; }
            set { _memsTemp = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MemsTemp")); }
        }

        private string _antennaVersion;
        public string AntennaVersion
        {
            get { return _antennaVersion; }
            set { _antennaVersion = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AntennaVersion")); }
        }

        /// <summary>
        /// RecvBytesCount is an int, so RecvBytesCount += n reads through the getter and writes
        /// through the setter, raising one event per addition. Unless the build enables overflow
        /// checking, the sum wraps to a negative number after int.MaxValue instead of throwing.
        /// </summary>
        private int _recvBytesCount;
        public int RecvBytesCount
        {
            get { return _recvBytesCount; }
            set { _recvBytesCount = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RecvBytesCount")); }
        }

        /// <summary>
        /// RecvMsgsCount works the same way: RecvMsgsCount++ with the value at 41 stores 42 and
        /// raises one PropertyChanged named RecvMsgsCount. The two counters are not linked, so each
        /// must be updated on its own.
        /// </summary>
        private int _recvMsgsCount;
        public int RecvMsgsCount
        {
            get { return _recvMsgsCount; }
            set { _recvMsgsCount = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RecvMsgsCount")); }
        }

        /// <summary>
        /// The five bool properties from here on start false and change only through their setters.
        /// They share the one event with the string and int properties, so a listener must check
        /// the name to tell a switch change from a reading.
        /// </summary>
        private bool _circleIO;
        public bool CircleIO
        {
            get { return _circleIO; }
            set { _circleIO = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CircleIO")); }
        }

        private bool _xbRateIO;
        public bool XBRateIO
        {
            get { return _xbRateIO; }
            set { _xbRateIO = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("XBRateIO")); }
        }

        private bool _lnbio;
        public bool LNBIO
        {
            get { return _lnbio; }
            set { _lnbio = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LNBIO")); }
        }

        private bool _autoSearchIO;
        public bool AutoSearchIO
        {
            get { return _autoSearchIO; }
            set { _autoSearchIO = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AutoSearchIO")); }
        }

        private bool _autoTrackIO;
        public bool AutoTrackIO
        {
            get { return _autoTrackIO; }
            set { _autoTrackIO = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AutoTrackIO")); }
        }
    }
}
