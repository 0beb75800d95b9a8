/*
 * Stand-in for the native communication library eKasaEFoxComm.dll and the fiscal printer behind
 * it; on Windows the vendor's DLL takes its place. It exports the functions that NativeMethods
 * imports and keeps one printer's state in memory for the life of the process: it opens no
 * device, socket or file. Built with gcc into a shared object named eKasaEFoxComm.dll.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))
#define MAX_HANDLES 64
#define DATE_FORMAT "%d%m%Y%H%M%S"
#define CALL(handle, result) (connected(handle) ? record(handle, (result)) : NOT_CONNECTED)

enum { NOT_CONNECTED = 1, INVALID_PARAMETER, NO_RECEIPT, RECEIPT_OPEN, WRONG_TOTAL, UNKNOWN_COMMAND, NO_DATA };
enum { DAY = 1, RECEIPT = 2, NUMBERS = 25 };
enum { STATE_UNKNOWN = 1, STATE_DONE, STATE_ABORTED, STATE_VOIDED, STATE_STARTED = 6 };

/* The head of a VS_FIXEDFILEINFO block: signature, structure version, file and product version 1.1.0.0. */
__attribute__((used, aligned(4))) static const unsigned int version_info[] = { 0xFEEF04BD, 0x00010000, 0x00010001, 0, 0x00010001, 0 };

static const char *error_texts[][2] = {
    { "Not connected", "Nepripojené" },
    { "Invalid parameter", "Neplatný parameter" },
    { "No receipt open", "Nie je otvorený doklad" },
    { "Receipt already open", "Doklad je už otvorený" },
    { "The total differs from the receipt total", "Suma sa líši od sumy dokladu" },
    { "Unknown command", "Neznámy príkaz" },
    { "No such data", "Údaje neexistujú" },
};

/* name, start, end (empty: unlimited), state on cloud, ever activated */
static const struct { const char *name, *start, *end; int cloud_state, activated; } licences[] = {
    { "ReportExport", "01012024000000", "31122025235959", 2, 1 },
    { "CloudBackup", "", "", 3, 0 },
};

static const char *firmware_versions[] = { "2.4.1", "2.5.0" };
static const int battery_days = 120, battery_limit = 30;

static int open_handles[MAX_HANDLES + 1], last_errors[MAX_HANDLES + 1];
static char response[1024], transaction_id[65];
static int vat_rates[9] = { -1, -1, -1, -1, -1, -1, -1, -1, -1 }; /* hundredths of a percent; -1: no rate */
static int receipt_open, receipt_total, receipt_paid, transaction_state = STATE_UNKNOWN;
static int counts[3][NUMBERS], sums[3][NUMBERS];
static int daily_total, receipt_count, monthly_number, last_total, last_change;
static int training, header_lines, trailer_lines, firmware_updated;
static time_t last_receipt, start_of_day, reset_time, last_report;

static int connected(int handle)
{
    return handle > 0 && handle <= MAX_HANDLES && open_handles[handle];
}

static int record(int handle, int result)
{
    if (result)
    {
        last_errors[handle] = result;
    }

    return result;
}

static int connect_to(int valid)
{
    int handle;
    for (handle = 1; valid && handle <= MAX_HANDLES; handle++)
    {
        if (!open_handles[handle])
        {
            open_handles[handle] = 1;
            last_errors[handle] = 0;
            return handle;
        }
    }

    return valid ? -NOT_CONNECTED : -INVALID_PARAMETER;
}

static void reply(const char *format, ...)
{
    va_list args;
    va_start(args, format);
    vsnprintf(response, sizeof response, format, args);
    va_end(args);
}

static const char *amount_text(int value, char *text)
{
    sprintf(text, "%s%d.%02d", value < 0 ? "-" : "", abs(value / 100), abs(value % 100));
    return text;
}

static const char *date_text(time_t value, const char *format, char *text)
{
    text[0] = 0;
    if (value)
    {
        strftime(text, 32, format, localtime(&value));
    }

    return text;
}

static int month_of(time_t value)
{
    struct tm *date = localtime(&value);
    return date->tm_year * 12 + date->tm_mon;
}

static int parse_int(const char *text, int *value)
{
    char *end;
    long number = strtol(text, &end, 10);
    *value = (int)number;
    return end != text && !*end;
}

/* An amount with up to two decimals, as FiscalPrinter.Culture writes it, in hundredths. */
static int parse_amount(const char *text, int *value)
{
    char *end;
    long whole = strtol(text, &end, 10);
    int cents = 0, digit;
    if (end == text)
    {
        return 0;
    }

    if (*end == '.')
    {
        for (end++, digit = 0; digit < 2; digit++)
        {
            cents = cents * 10 + (*end >= '0' && *end <= '9' ? *end++ - '0' : 0);
        }
    }

    *value = (int)(whole * 100 + (text[0] == '-' ? -cents : cents));
    return !*end;
}

static int all_digits(const char *text)
{
    return text[strspn(text, "0123456789")] == 0;
}

static int vat_valid(int vat_id)
{
    return vat_id >= 1 && vat_id <= 8 && vat_rates[vat_id] >= 0;
}

static void grow(int counter, int totalizer, int amount)
{
    int range;
    for (range = DAY; range <= RECEIPT; range++)
    {
        counts[range][counter]++;
        sums[range][totalizer] += amount;
    }
}

/* Adds an item, adjustment or voucher to the open receipt; counter and totalizer 0 stand for none. */
static int add(int valid, int amount, int counter, int totalizer)
{
    if (!receipt_open)
    {
        return NO_RECEIPT;
    }

    if (!valid)
    {
        return INVALID_PARAMETER;
    }

    receipt_total += amount;
    grow(counter, totalizer, abs(amount));
    return 0;
}

static void close_receipt(int state)
{
    time_t now = time(NULL);
    receipt_open = 0;
    transaction_state = state;
    if (state != STATE_DONE)
    {
        return;
    }

    if (receipt_count && month_of(last_receipt) != month_of(now))
    {
        monthly_number = 0;
    }

    receipt_count++;
    monthly_number++;
    last_total = receipt_total;
    last_change = receipt_paid - receipt_total;
    daily_total += receipt_total;
    grow(0, 1, receipt_total);
    last_receipt = now;
    if (!start_of_day)
    {
        start_of_day = now;
    }
}

static int pay(int total, int payment)
{
    if (!receipt_open)
    {
        return NO_RECEIPT;
    }

    if (total != receipt_total)
    {
        return WRONG_TOTAL;
    }

    receipt_paid += payment;
    grow(15, 0, payment);
    if (total >= 0 ? receipt_paid >= total : receipt_paid <= total)
    {
        close_receipt(STATE_DONE);
    }

    return 0;
}

static int execute(int command)
{
    switch (command)
    {
    case 0: /* ResetPrinter */
    case 8: /* CancelRest */
        if (receipt_open)
        {
            close_receipt(command ? STATE_VOIDED : STATE_ABORTED);
            return 0;
        }

        return command ? NO_RECEIPT : 0;
    case 1: /* BeginTraining */
    case 2: /* EndTraining */
        training = command == 1;
        return 0;
    case 3: /* PrintZReport */
        memset(counts[DAY], 0, sizeof counts[DAY]);
        memset(sums[DAY], 0, sizeof sums[DAY]);
        daily_total = 0;
        start_of_day = 0;
        reset_time = time(NULL);
        return 0;
    case 4: /* PrintXReport */
        last_report = time(NULL);
        return 0;
    case 10: /* UpdateFirmware */
        firmware_updated = 1;
        return 0;
    default:
        return command >= 0 && command <= 13 ? 0 : INVALID_PARAMETER;
    }
}

static int licence_active(int index)
{
    struct tm end = { 0 };
    const char *text = licences[index].end;
    if (!licences[index].activated || !*text)
    {
        return licences[index].activated;
    }

    sscanf(text, "%2d%2d%4d%2d%2d%2d", &end.tm_mday, &end.tm_mon, &end.tm_year, &end.tm_hour, &end.tm_min, &end.tm_sec);
    end.tm_mon--;
    end.tm_year -= 1900;
    end.tm_isdst = -1;
    return mktime(&end) > time(NULL);
}

static int barcode_valid(char **fields)
{
    int symbology, width, alignment, position, length = (int)strlen(fields[0]);
    if (!length || !parse_int(fields[1], &symbology) || !parse_int(fields[2], &width)
        || !parse_int(fields[3], &alignment) || !parse_int(fields[4], &position)
        || symbology < 1 || symbology > 5 || width < 1 || width > 5
        || alignment < 1 || alignment > 3 || position < 1 || position > 3)
    {
        return 0;
    }

    switch (symbology)
    {
    case 1: /* EAN-8 */
        return all_digits(fields[0]) && (length == 7 || length == 8);
    case 2: /* EAN-13 */
        return all_digits(fields[0]) && (length == 12 || length == 13);
    case 4: /* Code128C */
        return all_digits(fields[0]) && length % 2 == 0;
    default:
        return 1;
    }
}

static int query(const char *name, char **fields, int count)
{
    char text[40];
    int first = 0, second = 0;
    int numbers = count > 0 && parse_int(fields[0], &first) ? 1 + (count > 1 && parse_int(fields[1], &second)) : 0;
    time_t now = time(NULL);
    if (!strcmp(name, "GETPROPERTY"))
    {
        switch (numbers ? first : 0)
        {
        case 1: reply("%d", receipt_open ? 2 : 1); return 0;
        case 4: reply("%d", training); return 0;
        case 18: reply("%d", header_lines); return 0;
        case 19: reply("%d", trailer_lines); return 0;
        case 20: reply("8"); return 0;
        case 89: reply("%d", (int)(sizeof licences / sizeof licences[0])); return 0;
        }
    }
    else if (!strcmp(name, "GETDATA"))
    {
        switch (numbers ? first : 0)
        {
        case 1: reply("%s", amount_text(receipt_total, text)); return 0;
        case 2: reply("%s", amount_text(daily_total, text)); return 0;
        case 12: reply("%s", amount_text(last_change, text)); return 0;
        case 46: reply("%d", receipt_count); return 0;
        }
    }
    else if (!strcmp(name, "GETDATE"))
    {
        time_t dates[] = { 0, 0, last_report, reset_time, now, 0, start_of_day, last_receipt };
        if (numbers && (first == 2 || first == 3 || first == 4 || first == 6 || first == 7))
        {
            reply("%s", date_text(dates[first], DATE_FORMAT, text));
            return 0;
        }
    }
    else if (!strcmp(name, "GETCOUNTER") || !strcmp(name, "GETTOTALIZER"))
    {
        if (numbers == 2 && first >= DAY && first <= RECEIPT && second > 0 && second < NUMBERS)
        {
            if (name[3] == 'C')
            {
                reply("%d", counts[first][second]);
            }
            else
            {
                reply("%s", amount_text(sums[first][second], text));
            }

            return 0;
        }
    }
    else if (!strcmp(name, "GETLICENCE"))
    {
        if (numbers && first >= (int)(sizeof licences / sizeof licences[0]))
        {
            return NO_DATA;
        }

        if (numbers && first >= 0)
        {
            reply("%d\t%s\t%s\t%s\t%d\t%d", first, licences[first].name, licences[first].start, licences[first].end, licences[first].cloud_state, licence_active(first));
            return 0;
        }
    }
    else if (!strcmp(name, "GETSERVICEEVENT"))
    {
        int fired = battery_days < battery_limit;
        switch (numbers ? first : 0)
        {
        case -1: reply("0\t\t\t\t\t%d", fired); return 0;
        case 1: reply("1\t%d\t%d\tBackup battery\t%s\t%d", battery_days, battery_limit, fired ? "Replace the backup battery" : "", fired); return 0;
        case 2: reply("2\t%s\t\tScheduled checkup\t\t0", date_text(now, "%d%m%Y%H%M", text)); return 0;
        }
    }
    else
    {
        return UNKNOWN_COMMAND;
    }

    return INVALID_PARAMETER;
}

static int command(const char *name, char **fields, int count)
{
    int first = 0, second = 0, valid = count > 0 && parse_int(fields[0], &first);
    char text[2][48];
    if (!strcmp(name, "SETVATVALUE"))
    {
        if (!valid || count != 2 || !parse_amount(fields[1], &second) || first < 1 || first > 8 || second < 0 || second > 10000)
        {
            return INVALID_PARAMETER;
        }

        vat_rates[first] = second;
        return 0;
    }

    if (!strcmp(name, "SETLOCATION"))
    {
        return valid && (first == 1 || first == 2) ? 0 : INVALID_PARAMETER;
    }

    if (!strcmp(name, "CUSTOMER") || !strcmp(name, "MESSAGE"))
    {
        int customer = name[0] == 'C', text_needed = customer || first <= 2;
        if (!receipt_open)
        {
            return NO_RECEIPT;
        }

        if (!valid || count != 2 || first < 1 || first > (customer ? 4 : 5) || (text_needed && !*fields[1]))
        {
            return INVALID_PARAMETER;
        }

        if (!customer)
        {
            grow(13, 0, 0);
        }

        return 0;
    }

    if (!strcmp(name, "BARCODE"))
    {
        return count == 5 && barcode_valid(fields) ? 0 : INVALID_PARAMETER;
    }

    if (!strcmp(name, "EXECUTE"))
    {
        return valid && count == 1 ? execute(first) : INVALID_PARAMETER;
    }

    if (!strcmp(name, "GETTRANSACTIONSTATE"))
    {
        reply("%s\t%d", transaction_id, transaction_state);
        return 0;
    }

    if (!strcmp(name, "GETFIRMWAREUPDATE"))
    {
        reply("%d\t%s\t%s\t%d", !firmware_updated, firmware_versions[firmware_updated], firmware_versions[1], !firmware_updated);
        return 0;
    }

    if (!strcmp(name, "GETLASTRECEIPT") || !strcmp(name, "GETLASTDOCUMENT"))
    {
        if (!receipt_count)
        {
            return NO_DATA;
        }

        date_text(last_receipt, DATE_FORMAT, text[0]);

        if (name[7] == 'D')
        {
            reply("%s\t1\t0\t", text[0]);
            return 0;
        }

        sprintf(text[1], "%08X-%08X-%08X-%08X-%08X", receipt_count, last_total, monthly_number, ~receipt_count, ~last_total);
        reply("%s\t%d\t1\tO-%032X\t%s\t%08X%08X\t0\t", text[0], monthly_number, receipt_count, text[1], last_total, receipt_count);
        return 0;
    }

    return query(name, fields, count);
}

EXPORT int ConnectRS232(const char *port, int speed, unsigned char linkAddress)
{
    return connect_to(*port && speed > 0);
}

EXPORT int ConnectTCP(const char *address)
{
    return connect_to(*address != 0);
}

EXPORT int ConnectUSB(const char *port)
{
    return connect_to(*port != 0);
}

EXPORT int Disconnect(int handle)
{
    if (!connected(handle))
    {
        return NOT_CONNECTED;
    }

    open_handles[handle] = 0;
    return 0;
}

EXPORT int GetErrorText(int handle, int languageCode, int errorCode, char *errorText, int bufferLength)
{
    int code = abs(errorCode);
    if (code < NOT_CONNECTED || code > NO_DATA || bufferLength <= 0)
    {
        return INVALID_PARAMETER;
    }

    snprintf(errorText, bufferLength, "%s", error_texts[code - 1][languageCode == 1051]);
    return 0;
}

EXPORT int GetLastComError(int handle)
{
    return connected(handle) ? last_errors[handle] : NOT_CONNECTED;
}

EXPORT int GetLastCommandResponse(int handle, char *commandResponse, int bufferLength)
{
    return CALL(handle, bufferLength > 0 ? (snprintf(commandResponse, bufferLength, "%s", response), 0) : INVALID_PARAMETER);
}

EXPORT int SendCommand(int handle, const char *commandName, const char *commandParams)
{
    char copy[sizeof response], *fields[16], *tab;
    int count = 1;
    response[0] = 0;
    snprintf(copy, sizeof copy, "%s", commandParams);
    for (fields[0] = copy; count < 16 && (tab = strchr(fields[count - 1], '\t')); count++)
    {
        *tab = 0;
        fields[count] = tab + 1;
    }

    return CALL(handle, command(commandName, fields, count));
}

EXPORT int BeginReceipt(int handle, int type, int settings, const char *transactionID)
{
    int result = receipt_open ? RECEIPT_OPEN : type < 1 || type > 6 ? INVALID_PARAMETER : 0;
    if (connected(handle) && !result)
    {
        memset(counts[RECEIPT], 0, sizeof counts[RECEIPT]);
        memset(sums[RECEIPT], 0, sizeof sums[RECEIPT]);
        snprintf(transaction_id, sizeof transaction_id, "%s", transactionID);
        receipt_open = 1;
        receipt_total = receipt_paid = 0;
        transaction_state = STATE_STARTED;
    }

    return CALL(handle, result);
}

EXPORT int SaleItemNum(int handle, int type, const char *itemName, int price, int quantity, int vatId, int specialRegulation, int unitPrice, const char *unitName, const char *originalDocumentReference, const char *preLine, const char *postLine)
{
    /* Sale 1, Refund 3, SaleCorrection 5, RefundCorrection 7: their counters and totalizers. */
    static const int counters[] = { 0, 3, 0, 5, 0, 20, 0, 21 }, totalizers[] = { 0, 5, 0, 7, 0, 20, 0, 21 };
    int known = type >= 1 && type <= 7 && counters[type];
    return CALL(handle, add(known && vat_valid(vatId), type == 3 || type == 5 ? -price : price, known ? counters[type] : 0, known ? totalizers[type] : 0));
}

EXPORT int ItemAdjustNum(int handle, int type, const char *description, int value, int vatId, int specialRegulation, const char *preLine, const char *postLine)
{
    int surcharge = type == 2;
    return CALL(handle, add((type == 1 || surcharge) && vat_valid(vatId), surcharge ? value : -value, surcharge ? 11 : 1, surcharge ? 13 : 3));
}

EXPORT int PackAdjust8Num(int handle, int type, const char *description, int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, const char *preLine, const char *postLine)
{
    int values[] = { value1, value2, value3, value4, value5, value6, value7, value8 };
    int surcharge = type == 2, valid = type == 1 || surcharge, sum = 0, vat_id;
    for (vat_id = 1; vat_id <= 8; vat_id++)
    {
        sum += values[vat_id - 1];
        valid &= !values[vat_id - 1] || vat_rates[vat_id] >= 0;
    }

    return CALL(handle, add(valid, surcharge ? sum : -sum, surcharge ? 9 : 7, surcharge ? 11 : 9));
}

EXPORT int SinglePurposeVoucherNum(int handle, const char *voucherId, int value, int vatId, int specialRegulation, const char *preLine, const char *postLine)
{
    return CALL(handle, add(vat_valid(vatId), value, 22, 22));
}

EXPORT int PaymentNum(int handle, int totalValue, int paymentValue, const char *paymentDescription, const char *preLine, const char *postLine)
{
    return CALL(handle, pay(totalValue, paymentValue));
}

EXPORT int PaymentIdNum(int handle, int totalValue, int paymentValue, int paymentId, const char *preLine, const char *postLine)
{
    return CALL(handle, pay(totalValue, paymentValue));
}

EXPORT int PaymentChangeIdNum(int handle, int totalValue, int paymentValue, int paymentId, const char *preLine, const char *postLine)
{
    return CALL(handle, pay(totalValue, paymentValue));
}

EXPORT int SendTextLogo(int handle, int type, const char *line1, const char *line2, const char *line3, const char *line4, const char *line5, const char *line6, const char *line7, const char *line8, const char *line9)
{
    const char *lines[] = { line1, line2, line3, line4, line5, line6, line7, line8, line9 };
    int count = 0, line;
    for (line = 0; line < 9; line++)
    {
        count += *lines[line] != 0;
    }

    if (connected(handle) && (type == 1 || type == 2))
    {
        *(type == 1 ? &header_lines : &trailer_lines) = count;
    }

    return CALL(handle, type == 1 || type == 2 ? 0 : INVALID_PARAMETER);
}
