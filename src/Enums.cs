/// <summary>
/// Named integer constants used across the program for display formats, chart and CSV options,
/// device job, task and parameter codes, status values and grid column positions. The enums share
/// no state, and callers use them by comparing values or casting them to and from int. Many two-way
/// options put Yes or YES at 0, so a field left at its default value holds the yes choice. Several
/// enums give one value two names, and a few use explicit, sparse or negative values that any code
/// comparing raw integers must match exactly.
/// </summary>
public enum AllowLs
{
    Yes = 0,
    No = 1,
}

public enum AllowOnes
{
    Yes = 0,
    No = 1,
}

public enum Bits_Disp_Format
{
    no_YES = 0,
    zero_one = 1,
    off_ON = 2,
    sw_symbol01 = 3,
    jk = 4,
}

/// <summary>
/// With a single member at 0, the default value of this type and its only named value are the same.
/// </summary>
public enum Bool_Disp_Format
{
    no_YES = 0,
}

public enum CF_CHART_DIRECTION
{
    LEFT_TO_RIGHT = 0,
    RIGHT_TO_LEFT = 1,
}

public enum CF_SERIES_MODE
{
    STATIC = 0,
    SCROLL = 1,
    /// <summary>
    /// DYNAMIC shares value 1 with SCROLL, so a switch cannot have case labels for both names,
    /// because the compiler rejects them as duplicate cases.
    /// </summary>
    DYNAMIC = SCROLL,
}

public enum CF_SIZE_TYPE
{
    FIXED = 0,
    VARIABLE = 1,
    MAX_MIN_SIZE = FIXED,       // minimum and maximum pinned to the size
}

public enum CF_X_AXIS_DATA_TYPE
{
    CATEGORICAL = 0,
    NUMBER = 1,
    DATE_TIME = 2,
}

public enum CF_Y_ALLOW_AUTOSCALE
{
    YES = 0,
    NO = 1,
    /// <summary>
    /// ENABLED is YES under another name, so the test value == CF_Y_ALLOW_AUTOSCALE.YES also
    /// matches ENABLED.
    /// </summary>
    ENABLED = YES,
}

public enum CHART_SCALE_TYPE
{
    MANUAL = 0,
    AUTO = 1,
}

public enum CSV_DATA_HAS_HEADERS
{
    YES = 0,
    NO = 1,
}

/// <summary>
/// Members run from 0 to 10 without gaps, so there are eleven of them and COMMENTS is the highest
/// at 10.
/// </summary>
internal enum CSV_RULES_COLS
{
    PRI_GROUP = 0,
    SEC_GROUP = 1,
    TER_GROUP = 2,
    DOC_NUM = 3,
    DOC_VER = 4,
    DOC_DESC = 5,
    DOC_AC_EYES_ONLY = 6,
    DOC_LINK = 7,
    FUTURE1 = 8,
    FUTURE2 = 9,
    COMMENTS = 10,
}

/// <summary>
/// The values are consecutive from 30840, so a member can be reached by offset: DUMMY plus 4 is
/// 30844, which is RTC_HR_DOW.
/// </summary>
public enum DGP_PARM_TYPE
{
    DUMMY = 30840,
    BASIC = 30841,
    RTC_YEAR = 30842,
    RTC_DAY_MTH = 30843,
    RTC_HR_DOW = 30844,
    RTC_SEC_MIN = 30845,
    SHDN_ENABLE = 30846,
    SP_LO = 30847,
    SP_HI = 30848,
}

/// <summary>
/// Numbered 0 to 37 without gaps, one value per member.
/// </summary>
public enum DGP_TASK_REF
{
    TEST_LINK = 0,
    UNLOCK = 1,
    LOCK = 2,
    FW_VER_GET = 3,
    STATUS_GET = 4,
    GAS_AL_LO_SP_SET = 5,
    GAS_AL_HI_SP_SET = 6,
    RTD1_AL_LO_SP_SET = 7,
    RTD1_AL_HI_SP_SET = 8,
    RTD1_SHDN_SET = 9,
    RTD2_AL_LO_SP_SET = 10,
    RTD2_AL_HI_SP_SET = 11,
    RTD2_SHDN_SET = 12,
    RTD3_AL_LO_SP_SET = 13,
    RTD3_AL_HI_SP_SET = 14,
    RTD3_SHDN_SET = 15,
    RPM_AL_LO_SP_SET = 16,
    RPM_AL_HI_SP_SET = 17,
    RPM_SHDN_SET = 18,
    AUX_AL_LO_SP_SET = 19,
    AUX_AL_HI_SP_SET = 20,
    AUX_SHDN_SET = 21,
    RTC_YEAR_SET = 22,
    RTC_DAY_MTH_SET = 23,
    RTC_HR_DOW_SET = 24,
    RTC_SEC_MIN_SET = 25,
    DISP_TYPE_SET = 26,
    SHDN_TIME_SET = 27,
    ID_SET = 28,
    ALARMS_RST = 29,
    POWER_OFF = 30,
    LOG_CLR = 31,
    GAS_ZERO_CAL = 32,
    GAS_SPAN_CAL = 33,
    IDA_ZERO_CAL = 34,
    IDA_SPAN_CAL = 35,
    RTD_ZERO_CAL = 36,
    BAT_SPAN_CAL = 37,
}

public enum DGV_AUTOSIZE_ONOFF
{
    ON = 0,
    OFF = 1,
}

public enum DG_DISP_TYPE
{
    IDA = 0,
    ISA = 1,
}

public enum DG_INPUT_CFG_REF
{
    RTD1 = 0,
    RTD2 = 1,
    RTD3 = 2,
    RPM = 3,
    AUX = 4,
}

/// <summary>
/// The job codes run from 0 to 24, and HEADINGS sits apart at 1000, well clear of the job range.
/// </summary>
public enum DG_JOB_REF
{
    NONE = 0,
    FIND = 1,
    UNLOCK = 2,
    LOCK = 3,
    UNLOCK_LOCK = 4,
    STATUS_GET = 5,
    GAS_CFG_SET = 6,
    RTD1_CFG_SET = 7,
    RTD2_CFG_SET = 8,
    RTD3_CFG_SET = 9,
    RPM_CFG_SET = 10,
    AUX_CFG_SET = 11,
    RTC_CFG_SET = 12,
    ID_CFG_SET = 13,
    SHDN_TIME_CFG_SET = 14,
    DISP_CFG_SET = 15,
    ALARMS_RST = 16,
    ENGINE_HRS_RST = 17,
    POWER_OFF = 18,
    GAS_ZERO_CAL = 19,
    GAS_SPAN_CAL = 20,
    IDA_ZERO_CAL = 21,
    IDA_SPAN_CAL = 22,
    RTD_ZERO_CAL = 23,
    BAT_SPAN_CAL = 24,
    HEADINGS = 1000,
}

/// <summary>
/// Items run from 0 to 27, with HEADINGS set apart at 1000 as in DG_JOB_REF.
/// </summary>
public enum DG_REF
{
    GAS_LEL = 0,
    GAS_VV = 1,
    GAS_CNT = 2,
    GAS_SP_LO = 3,
    GAS_SP_LO_CNT = 4,
    GAS_SP_HI = 5,
    GAS_SP_HI_CNT = 6,
    GAS_STATUS = 7,
    BAT_CURRENT = 8,
    BAT_VOLTS = 9,
    BAT_LEVEL = 10,
    BAT_CHARGING = 11,
    BAT_IN_STATUS = 12,
    RTD1_VALUE = 13,
    RTD1_STATUS = 14,
    RTD2_VALUE = 15,
    RTD2_STATUS = 16,
    RTD3_VALUE = 17,
    RTD3_STATUS = 18,
    RPM_VALUE = 19,
    RPM_STATUS = 20,
    AUX_VALUE = 21,
    AUX_STATUS = 22,
    RTC_VALUE = 23,
    RTC_STATUS = 24,
    ENGINE_HOURS = 25,
    FW_VER_WIRELESS = 26,
    FW_VER_MAIN = 27,
    HEADINGS = 1000,
}

/// <summary>
/// Neither member is 0, so default(DG_SHDN_ENABLE) and a zeroed field hold a value that has no name
/// here.
/// </summary>
public enum DG_SHDN_ENABLE
{
    TRUE = 43605,
    FALSE = 21930,
}

/// <summary>
/// The values 12 to 59 have no name, so only the listed values can be compared against by name.
/// </summary>
public enum DG_STATUS_FLAG
{
    NONE = 0,
    ALARM_LO = 1,
    ALARM_HI = 2,
    UNDER_RANGE = 3,
    DISABLED = 4,
    HEALTHY = 5,
    OK = 6,
    OK_INVIS = 7,
    ON = 8,
    OFF = 9,
    CHG_ABSORPTION = 10,
    CHG_TRICKLE = 11,
    RTC_ERROR_GR_60S = 60,
}

/// <summary>
/// Column positions here differ from IMPORT_DGV_COL: NUM is 1 here but 2 there, so an index from
/// one grid does not fit the other.
/// </summary>
internal enum DOCS_DGV_COL
{
    IDX = 0,
    NUM = 1,
    DESC = 2,
    VER = 3,
}

public enum Direction
{
    Up = 0,
    Down = 1,
}

public enum Disp
{
    NibbleSpace = 0,
    None = 1,
}

public enum EMC_TYPE
{
    MODBUS_TCP = 0,
    MODBUS_RTU = 1,
}

public enum ESI_CFG_LOCKS
{
    NONE = 0,
    UNIT = 1,
    GAUGE_TYPE = 2,
}

public enum ESI_GAUGE_TYPE
{
    Gauge = 0,
    Absolute = 1,
}

/// <summary>
/// FAST is listed first but holds 1, so the default value 0 is SLOW.
/// </summary>
public enum ESI_OUTPUT_RATE
{
    FAST = 1,
    SLOW = 0,
}

public enum ESI_PRESSURE_UNIT
{
    bar = 0,
    mbar = 1,
    psi = 2,
    MPa = 3,
    Pa = 4,
    mmH2O = 5,
    mmHg = 6,
    atm = 7,
    kgcm2 = 8,
    kPa = 9,
}

/// <summary>
/// Every failure code is negative, so status &lt; 0 covers FAIL, INVALID_INDEX, INVALID_PARAMETER
/// and INVALID_STATE, while PENDING at 99 is positive.
/// </summary>
public enum ESI_STATUS
{
    OK = 0,
    FAIL = -1,
    INVALID_INDEX = -2,
    INVALID_PARAMETER = -3,
    INVALID_STATE = -4,
    PENDING = 99,
    /// <summary>
    /// SUCCESS is OK under another name, so both names test true for a status of 0.
    /// </summary>
    SUCCESS = OK,
}

/// <summary>
/// States are numbered 0 to 12 in the order listed, and each start, busy or failed step has its own
/// value.
/// </summary>
internal enum ESI_TASK
{
    PRE_IDLE = 0,
    IDLE = 1,
    INIT = 2,
    INIT_FAILED = 3,
    INIT_COMPLETE = 4,
    KICK_ESI_START = 5,
    KICK_ESI_BUSY = 6,
    KICK_ESI_FAILED = 7,
    KICK_ESI_COMPLETE = 8,
    READ_START = 9,
    READ_FAILED = 10,
    READ_CONTINUE = 11,
    READ_STOP = 12,
}

public enum ESI_TEMPERATURE_UNIT
{
    C = 0,
    K = 1,
    F = 2,
}

/// <summary>
/// The nonzero locks are powers of two, so they can be combined with |: IP_ADDR | PORT_NUM gives 3.
/// Without a Flags attribute, ToString on 3 prints "3" rather than the two names.
/// </summary>
public enum ETHERNET_CFG_LOCKS
{
    NONE = 0,
    IP_ADDR = 1,
    PORT_NUM = 2,
    SLAVE_ADDR = 4,
    TIMEOUT = 8,
    /// <summary>
    /// IP_ADDRESS and PORT are second names for IP_ADDR and PORT_NUM and add no new bits.
    /// </summary>
    IP_ADDRESS = IP_ADDR,
    PORT = PORT_NUM,
}

public enum ETH_CFG_CALLBACK_CMD
{
    CONFIG_OR_STATUS_CHANGED = 0,
}

public enum EXCLUDE_FIRST_ROW
{
    YES = 0,
    NO = 1,
}

/// <summary>
/// BIG is 0, so a field left at its default reads as big endian.
/// </summary>
public enum Endian
{
    BIG = 0,
    LITTLE = 1,
}

public enum FIELD_TOOL
{
    SHORT_CIRCUIT = 0,
    EXCEPTION_SCAN = 1,
    ANALOG_EXCITE = 2,
}

public enum FileKeepExt
{
    YES = 0,
    NO = 1,
}

public enum FileKeepPath
{
    YES = 0,
    NO = 1,
}

public enum MULTILINE
{
    YES = 0,
    NO = 1,
}

public enum FileMovePolicy
{
    ALWAYS_OVERWRITE = 0,
    KEEP_NEWEST = 1,
}

public enum FontBold
{
    YES = 0,
    NO = 1,
}

public enum GENERAL_CALLBACK_CMD
{
    PROGRESS_INDICATION_PAUSE = 0,
    PROGRESS_INDICATION_CONTINUE = 1,
    /// <summary>
    /// These aliases share values with the progress commands above, so a receiver cannot tell
    /// PERIODIC_TIMER_OFF apart from PROGRESS_INDICATION_PAUSE.
    /// </summary>
    PERIODIC_TIMER_OFF = PROGRESS_INDICATION_PAUSE,
    PERIODIC_TIMER_ON = PROGRESS_INDICATION_CONTINUE,
}

public enum GM4_DATAREG_REF
{
    NONE = 0,
    PIM_REG1 = 1,
}

public enum GM4_JOB
{
    IDLE = 0,
    INIT = 1,
    FIND_GM4S = 2,
    READ_ALL_ITEMS = 3,
    READ_FOCUSED_ITEMS_CONTINUOUS = 4,
    WRITE_ALL_MODIFIED_ITEMS = 5,
    /// <summary>
    /// FORM_CLOSING is negative, so it lies outside the 0 to 5 run of the working jobs.
    /// </summary>
    FORM_CLOSING = -1,
    // names the job code reads for the same jobs
    READ_ALL = READ_ALL_ITEMS,
    FAST_READ = READ_FOCUSED_ITEMS_CONTINUOUS,
    WRITE_ALL = WRITE_ALL_MODIFIED_ITEMS,
    // no job at all: the form never sets it, so every job state (IDLE included) differs from it
    NONE = -2,
}

/// <summary>
/// Each sensor has three consecutive calibration values starting at 11, so Sn_ZERO_OFFSET is 11 +
/// 3*(n-1); for sensor 3 that is 11 + 6 = 17.
/// </summary>
public enum GM4_PARM_REF
{
    NONE = 0,
    PIM_XX_ADDR = 1,
    PIM_SP_WARN_SETPT = 2,
    PIM_SP_TRIP_SETPT = 3,
    PIM_SP_FUTURE_4 = 4,
    PIM_DP_FUTURE_2 = 5,
    PIM_DP_FUTURE_3 = 6,
    PIM_DP_FUTURE_4 = 7,
    MOD_SUB_TYPE = 8,
    MOD_SUB_TYPE_STR = 9,
    RG_SETPOINT = 10,
    S1_ZERO_OFFSET = 11,
    S1_GRADIENT = 12,
    S1_INTERCEPT = 13,
    S2_ZERO_OFFSET = 14,
    S2_GRADIENT = 15,
    S2_INTERCEPT = 16,
    S3_ZERO_OFFSET = 17,
    S3_GRADIENT = 18,
    S3_INTERCEPT = 19,
    S4_ZERO_OFFSET = 20,
    S4_GRADIENT = 21,
    S4_INTERCEPT = 22,
    S5_ZERO_OFFSET = 23,
    S5_GRADIENT = 24,
    S5_INTERCEPT = 25,
    FAC_PASSWORD = 26,
    /// <summary>
    /// The ADC groups hold four values each and start at 27, so Sn_ADC_VAL_A is 27 + 4*(n-1); for
    /// sensor 5 that is 27 + 16 = 43.
    /// </summary>
    S1_ADC_VAL_A = 27,
    S1_ADC_VAL_B = 28,
    S1_ADC_VAL_C = 29,
    S1_CAL_RESULT = 30,
    S2_ADC_VAL_A = 31,
    S2_ADC_VAL_B = 32,
    S2_ADC_VAL_C = 33,
    S2_CAL_RESULT = 34,
    S3_ADC_VAL_A = 35,
    S3_ADC_VAL_B = 36,
    S3_ADC_VAL_C = 37,
    S3_CAL_RESULT = 38,
    S4_ADC_VAL_A = 39,
    S4_ADC_VAL_B = 40,
    S4_ADC_VAL_C = 41,
    S4_CAL_RESULT = 42,
    S5_ADC_VAL_A = 43,
    S5_ADC_VAL_B = 44,
    S5_ADC_VAL_C = 45,
    S5_CAL_RESULT = 46,
    HARD_FAULT_FLAGS = 47,
    SOFT_FAULT_FLAGS = 48,
    RG_MEASURE = 49,
    MSP430_TEMPERATURE = 50,
    LINE_VOLTAGE = 51,
    MOD_SUB_TYPE_COPY = 52,
    BL_CODE_VER = 53,
    CORE_CODE_VER = 54,
    CUSTOM_CODE_VER = 55,
    ENG_CODE_VER = 56,
    FT_PASSWORD = 57,
    FT_COMMAND = 58,
    FT_STATUS = 59,
    FT_PARM_A = 60,
}

/// <summary>
/// Each value equals its sensor number, so a cast from int 3 gives THREE, and NONE at 0 means no
/// sensor.
/// </summary>
public enum GM4_SENSOR_NUM
{
    NONE = 0,
    ONE = 1,
    TWO = 2,
    THREE = 3,
    FOUR = 4,
    FIVE = 5,
}

/// <summary>
/// These task values do not line up with GM4_JOB: FIND_GM4S is 1 here but 2 there, so a value cast
/// from one enum to the other changes its meaning.
/// </summary>
public enum GM4_TASK
{
    NONE = 0,
    FIND_GM4S = 1,
    READ_ALL_ITEMS = 2,
    MARK_FOCUSED_READ_ITEMS = 3,
    READ_FOCUSED_ITEMS = 4,
    WRITE_ALL_MODIFIED_ITEMS = 5,
    REPEAT_TASKS = 6,
    MAIN_DGV_CHANGES_ONLY_REFRESH = 7,
    MAIN_DGV_FULL_REFRESH = 8,
}

public enum Gm4RefScale
{
    None = 0,
    x10 = 1,
}

public enum Gm4RefSrc
{
    Manual = 0,
    ESI_GS4200_USB = 1,
}

public enum Gm4RowTag
{
    NONE = 0,
    FAST_READ = 1,
}

public enum Gm4ToolTipType
{
    NONE = 0,
    CALFACTOR_x800000 = 1,
    HARD_FAULT_FLAGS = 2,
    SOFT_FAULT_FLAGS = 3,
    MOD_SUBTYPE_COPY = 4,
    MOD_SUBTYPE = 5,
}

public enum HU_ADD_CACHE_BUSTING
{
    YES = 0,
    NO = 1,
}

public enum HU_ASYNC_WAIT
{
    YES = 0,
    NO = 1,
}

public enum HU_IGNORE_FAILURE
{
    NONE = 0,
    REQUEST_TIMEOUT = 1,
}

public enum IGB_CALLBACK_CMD
{
    CONFIG_OR_STATUS_CHANGED = 0,
    UPDATE_INFO_LABEL = CONFIG_OR_STATUS_CHANGED,
}

internal enum IHP_TF_DIALOG_TYPE
{
    IMAC2_WEBLOG_UPDATE_USER_QUERY = 0,
}

/// <summary>
/// Values start at 0, so the generation number is the value plus one: GEN3 holds 2.
/// </summary>
public enum IMAC_GEN
{
    GEN1 = 0,
    GEN2 = 1,
    GEN3 = 2,
    GEN4 = 3,
}

/// <summary>
/// Module types run from 0 to 63 without gaps, giving 64 values.
/// </summary>
public enum IMAC_MOD_TYPE
{
    NONE = 0,
    RESERVED = 1,
    TCD2 = 2,
    EOL = 3,
    SQM = 4,
    DI2_4 = 5,
    IIM_OLC = 6,
    LIM = 7,
    TCD4_LONG = 8,
    TCD4 = 9,
    RTD3_FLAGS = 10,
    RTD3_TEMP_1 = 11,
    RTD3_TEMP_2 = 12,
    RTD3_TEMP_3 = 13,
    DI4L = 14,
    DI4 = 15,
    IIM = 16,
    PGM_A = 17,
    MEOL = 18,
    UNDEFINED_19 = 19,
    SSW_FLAGS = 20,
    SSW_CONTROL = 21,
    SSW_SLIP = 22,
    SSW_SPEED = 23,
    SSW_LINR_SPEED = 24,
    PIM = 25,
    DO44 = 26,
    GAI3_FLAGS = 27,
    GAI3_ANALOG_1 = 28,
    GAI3_ANALOG_2 = 29,
    GAI3_ANALOG_3 = 30,
    RKM_KEYPAD = 31,
    LED4 = 32,
    EMM = 33,
    TELLTALE = 34,
    SIMP = 35,
    SIMT = 36,
    SIMG = 37,
    DI5 = 38,
    RO4 = 39,
    DO4 = 40,
    GCA_FLAGS = 41,
    GCA_15MINTALLY = 42,
    GCA_8HR_TALLY = 43,
    GCA_24HR_TALLY = 44,
    GCA_RAW_COUNT = 45,
    DI8 = 46,
    RIS = 47,
    AIM_FLAGS = 48,
    AIM_ANALOG = 49,
    AIM_PWRSUPPLY = 50,
    CRM = 51,
    ARM = 52,
    GRM = 53,
    RTD1_FLAGS = 54,
    RTD1_TEMP = 55,
    SIMG2 = 56,
    FCP_DIGINPUTS = 57,
    FCP_DIGOUTPUTS = 58,
    FCP_ANAINPUTS = 59,
    FCP_ANAOUTPUTS = 60,
    GG2_FLAGS = 61,
    GG2_ANALOG = 62,
    GG2_PSUP = 63,
}

public enum IMAC_SUB_TYPE
{
    /// <summary>
    /// ZERO and PIM_SP_360_BAR both hold 0, so a zeroed sub-type equals PIM_SP_360_BAR, and parsing
    /// either name gives the same value.
    /// </summary>
    ZERO = 0,
    PIM_SP_360_BAR = 0,
    PIM_SP_40_BAR = 1,
    PIM_SP_10_BAR = 2,
    PIM_SP_FUTURE_3 = 3,
    PIM_DP_250_PA = 4,
    PIM_DP_1200_PA = 5,
    PIM_DP_30_KPA = 6,
    PIM_DP_100_KPA = 7,
    PIM_DP_6_KPA = 8,
    PIM_DP_FUTURE_9 = 9,
    PIM_DP_FUTURE_10 = 10,
    PIM_DP_FUTURE_11 = 11,
}

public enum IMKF_STATE
{
    STOPPED = 0,
    RUNNING = 1,
    STOPPING = 2,
}

public enum IMM_FILE_CONTENT_FILTER
{
    MODULES_ONLY = 0,
    ADDRESS_DATA_ALL = 1,
}

public enum IMM_FILE_TYPES
{
    CSV = 0,
    TXT = 1,
}

public enum IMM_MODULEDATA_VALUEID
{
    ADDR = 0,
    SN = 1,
    TYPE = 2,
    GEN = 3,
}

public enum IMM_SORTBY_OPTION
{
    ADDR_UP = 0,
    SN_DOWN = 1,
    TYPE_DOWN__ADDR_UP = 2,
}

public enum IMM_SORT_ALGO
{
    UP = 0,
    DOWN = 1,
}

/// <summary>
/// INTERNAL at 6 is the last of seven column positions, which run from 0 without gaps.
/// </summary>
internal enum IMPORT_DGV_COL
{
    IDX = 0,
    SRC = 1,
    NUM = 2,
    VER = 3,
    DESC = 4,
    PATH = 5,
    INTERNAL = 6,
}

/// <summary>
/// Numbered 0 to 48 without gaps, with None at 0 as the unset value.
/// </summary>
public enum ImacData_Type
{
    None = 0,
    SN = 1,
    Syteline_SN = 2,
    Subtype_str = 3,
    Combobox = 4,
    kl = 5,
    km = 6,
    Bin_b04by4 = 7,
    Bin_1_to_16bits = 8,
    uInt_3 = 9,
    uInt_5 = 10,
    uInt = 11,
    uInt_x1000 = 12,
    sInt_5 = 13,
    sInt = 14,
    Dash = 15,
    Rtd3_DegC = 16,
    Rtd1_DegC = 17,
    seconds_x4 = 18,
    seconds_x10 = 19,
    seconds = 20,
    seconds_xScale = 21,
    days_and_hours = 22,
    mm = 23,
    L1_Volts = 24,
    Percent_x10 = 25,
    mpers_x100 = 26,
    V_x100 = 27,
    V_x10 = 28,
    mA_x10 = 29,
    Gg2_excep_trig = 30,
    Gg2_temperature = 31,
    Gg2_pressure = 32,
    Gg2_humidity = 33,
    Belvelin_timestamp = 34,
    Gg2_from_type = 35,
    Gg2_from_type_pm = 36,
    Gg2_note = 37,
    PIM_data_reg_fmt_A = 38,
    PIM_data_reg_fmt_B = 39,
    PIM_SP_setpoint = 40,
    CalFactor_x800000 = 41,
    // names the conversions use for the types above
    Enum_str = Combobox,                    // index into a combobox column's items
    Gasguard2_Sub_Type_Rule = Gg2_from_type, // scaled by the GG2 sub-type's full range
    SINT = CalFactor_x800000,               // float scaled by 2^23
    // further types
    W = 42,                                 // 16-bit word, typed in hex
    ui_1 = 43,                              // one byte, typed in hex
    Bin_b08by2 = 44,                        // 16 bits typed in binary, shown as two groups of 8
    uInt_x0d4_Set = 45,                     // whole numbers stored x32
    SingleScale = 46,                       // scaled by the item's own scale factor
    Percent_x20 = 47,                       // 0..100 % stored as 0..20000
    uInt_16 = 48,                           // unsigned, written in hex as "$xxx"
}

public enum ImacModule_Version_Action
{
    NONE = 0,
    LEGACY_AUSEX = 1,
    LEGACY_IECEX = 2,
    RECOMMEND_UPGRADE = 3,
    DISP_PARM2_HEX = 4,
    DISP_PARM3_HEX = 5,
    DISP_PARM4_HEX = 6,
}

public enum ImacSubType_ValueSource
{
    /// <summary>
    /// ALWAYS_ZERO is 0, so a field left at its default selects it.
    /// </summary>
    ALWAYS_ZERO = 0,
    HW_VER = 1,
    HW_FW_VER = 2,
}

public enum ImacSystemType
{
    GENERAL = 0,
    RTGMS_MASTER = 1,
    RTGMS_SLAVE = 2,
}
