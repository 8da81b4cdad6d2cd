/*
 * Stand-in for the HID-to-UART bridge's device library (libXR21B142x.so, which Mono loads for
 * "XR21B142x.dll") and for the bridges behind it. It is not any real library: it is written from
 * the calls that src/Form1.cs makes, so the program can run where neither can be had.
 *
 * The bridges come from the text file that the environment variable XR21B142X_DEVICES names,
 * read again at each enumeration. One line a device, fields separated by '|':
 *   device path|serial number|product|manufacturer|VID|PID|silicon ID|silicon revision|far end
 * VID, PID and silicon ID are hex; the far end is "loop" (what is written comes back) or a path
 * where, while the port is open, the slave of a pseudo-terminal in raw mode is linked, so that
 * another program can be the far end. Lines starting with '#' are skipped.
 *
 * A write takes the time its frames take on the wire at the port's setting, and without flow
 * control it does not wait for a far end that doesn't read; a read waits for data and returns
 * early, with nothing read, on CancelIo or CloseUart. Feature reports (by report ID) and 16-bit
 * registers are kept per device while the process runs.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define XR21B142x_SUCCESS            0
#define XR21B142x_INVALID_PARAMETER  1
#define XR21B142x_DEVICE_NOT_FOUND   2
#define XR21B142x_IO_CANCELLED       3
#define XR21B142x_IO_ERROR           4

#define MAX_DEVICES  32
#define MAX_PORTS    16
#define STRING_LEN   256     /* the size of the caller's buffer in GetString */
#define REPORT_LEN   64

/* One line of the device file. */
struct entry {
    char path[STRING_LEN], serial[STRING_LEN], product[STRING_LEN], manufacturer[STRING_LEN];
    char far_end[STRING_LEN];
    unsigned vid, pid, silicon_id, silicon_rev;
};

/* What a bridge keeps while the process runs. */
struct device {
    char path[STRING_LEN];
    uint16_t registers[65536];
    uint8_t reports[256][REPORT_LEN];
    struct device *next;
};

struct port {
    int used, closed, busy, cancel_gen;
    struct entry entry;
    struct device *device;
    int read_fd, write_fd, slave_fd;
    uint32_t baud_rate;
    uint8_t flow_control;
    unsigned frame_half_bits;   /* start, data, parity and stop bits of one frame, times two */
};

static struct entry g_entries[MAX_DEVICES];
static unsigned g_entry_count;
static struct device *g_devices;
static struct port g_ports[MAX_PORTS];
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;

static void copy_field(char *dst, const char *src)
{
    while (*src == ' ') src++;
    snprintf(dst, STRING_LEN, "%s", src);
    for (size_t n = strlen(dst); n > 0 && strchr(" \r\n", dst[n - 1]); n--) dst[n - 1] = 0;
}

/* Reads the device file into g_entries, keeping the devices of vid. */
static void load_devices(unsigned vid)
{
    const char *name = getenv("XR21B142X_DEVICES");
    FILE *file = name ? fopen(name, "r") : NULL;
    char line[2048];

    g_entry_count = 0;
    while (file && g_entry_count < MAX_DEVICES && fgets(line, sizeof line, file)) {
        char *fields[9], *rest = line;
        int n = 0;
        if (line[0] == '#') continue;
        while (n < 9 && (fields[n] = strsep(&rest, "|")) != NULL) n++;
        if (n < 9) continue;
        struct entry *e = &g_entries[g_entry_count];
        copy_field(e->path, fields[0]);
        copy_field(e->serial, fields[1]);
        copy_field(e->product, fields[2]);
        copy_field(e->manufacturer, fields[3]);
        copy_field(e->far_end, fields[8]);
        e->vid = strtoul(fields[4], NULL, 16);
        e->pid = strtoul(fields[5], NULL, 16);
        e->silicon_id = strtoul(fields[6], NULL, 16);
        e->silicon_rev = strtoul(fields[7], NULL, 0);
        if (e->vid == vid) g_entry_count++;
    }
    if (file) fclose(file);
}

static struct device *device_of(const char *path)
{
    struct device *d;
    for (d = g_devices; d; d = d->next)
        if (strcmp(d->path, path) == 0) return d;
    d = calloc(1, sizeof *d);
    snprintf(d->path, STRING_LEN, "%s", path);
    d->next = g_devices;
    g_devices = d;
    return d;
}

/* Marks the port busy and returns it, or NULL for a handle that isn't open. */
static struct port *enter(uint32_t handle)
{
    struct port *p;
    if (handle == 0 || handle > MAX_PORTS) return NULL;
    p = &g_ports[handle - 1];
    __atomic_add_fetch(&p->busy, 1, __ATOMIC_SEQ_CST);
    if (!p->used || p->closed) {
        __atomic_sub_fetch(&p->busy, 1, __ATOMIC_SEQ_CST);
        return NULL;
    }
    return p;
}

static void leave(struct port *p)
{
    __atomic_sub_fetch(&p->busy, 1, __ATOMIC_SEQ_CST);
}

static int cancelled(struct port *p, int gen)
{
    return p->closed || __atomic_load_n(&p->cancel_gen, __ATOMIC_SEQ_CST) != gen;
}

/* Waits up to 10 ms for fd to be ready for events. */
static int wait_fd(int fd, short events)
{
    struct pollfd pfd = { fd, events, 0 };
    return poll(&pfd, 1, 10) > 0;
}

static uint64_t now_ns(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint64_t)ts.tv_sec * 1000000000u + ts.tv_nsec;
}

int32_t XR21B142x_GetLibraryVersion(uint8_t *major, uint8_t *minor)
{
    *major = 1;
    *minor = 0;
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_GetNumDevices(uint16_t vid, uint32_t *numDevices)
{
    pthread_mutex_lock(&g_lock);
    load_devices(vid);
    *numDevices = g_entry_count;
    pthread_mutex_unlock(&g_lock);
    return XR21B142x_SUCCESS;
}

/* options: 0 serial number, 1 product, 2 manufacturer, 3 device path. */
int32_t XR21B142x_GetString(uint32_t deviceNum, char *buffer, uint32_t options)
{
    const struct entry *e = &g_entries[deviceNum];
    if (deviceNum >= g_entry_count || options > 3) return XR21B142x_INVALID_PARAMETER;
    const char *strings[] = { e->serial, e->product, e->manufacturer, e->path };
    snprintf(buffer, STRING_LEN, "%s", strings[options]);
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_GetAttributes(uint32_t deviceNum, uint16_t *vid, uint16_t *pid)
{
    if (deviceNum >= g_entry_count) return XR21B142x_INVALID_PARAMETER;
    *vid = g_entries[deviceNum].vid;
    *pid = g_entries[deviceNum].pid;
    return XR21B142x_SUCCESS;
}

/* Links a new pseudo-terminal's slave, in raw mode, at link; the master is the port's end. */
static int open_pty(struct port *p, const char *link)
{
    struct termios tio;
    int master = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);
    if (master < 0 || grantpt(master) || unlockpt(master)) return -1;
    /* The port keeps the slave open too, so the master never sees a hang-up. */
    p->slave_fd = open(ptsname(master), O_RDWR | O_NOCTTY);
    if (p->slave_fd < 0 || tcgetattr(p->slave_fd, &tio)) return -1;
    cfmakeraw(&tio);
    tcsetattr(p->slave_fd, TCSANOW, &tio);
    unlink(link);
    if (symlink(ptsname(master), link)) return -1;
    p->read_fd = p->write_fd = master;
    return 0;
}

int32_t XR21B142x_OpenUart(const char *devicePath, uint32_t *handle)
{
    int32_t status = XR21B142x_DEVICE_NOT_FOUND;
    *handle = 0;
    pthread_mutex_lock(&g_lock);
    for (unsigned i = 0; i < g_entry_count; i++) {
        if (strcmp(g_entries[i].path, devicePath) != 0) continue;
        for (unsigned h = 0; h < MAX_PORTS; h++) {
            struct port *p = &g_ports[h];
            int fds[2];
            if (p->used || p->busy) continue;
            memset(p, 0, sizeof *p);
            p->entry = g_entries[i];
            p->device = device_of(devicePath);
            p->slave_fd = -1;
            if (strcmp(p->entry.far_end, "loop") == 0) {
                if (pipe2(fds, O_NONBLOCK)) break;
                p->read_fd = fds[0];
                p->write_fd = fds[1];
            } else if (open_pty(p, p->entry.far_end)) {
                status = XR21B142x_IO_ERROR;
                break;
            }
            p->used = 1;
            *handle = h + 1;
            status = XR21B142x_SUCCESS;
            break;
        }
        break;
    }
    pthread_mutex_unlock(&g_lock);
    return status;
}

int32_t XR21B142x_CloseUart(uint32_t handle)
{
    struct port *p = enter(handle);
    if (!p) return XR21B142x_INVALID_PARAMETER;
    p->closed = 1;
    leave(p);
    /* Pending reads and writes see the port closed within 10 ms and leave. */
    while (__atomic_load_n(&p->busy, __ATOMIC_SEQ_CST) > 0) usleep(1000);
    close(p->read_fd);
    if (p->write_fd != p->read_fd) close(p->write_fd);
    if (p->slave_fd >= 0) {
        close(p->slave_fd);
        unlink(p->entry.far_end);
    }
    p->used = 0;
    return XR21B142x_SUCCESS;
}

/* parity: 0 none, 1 odd, 2 even, 3 mark, 4 space; stopBits: 0 one, 1 two (1.5 with 5 data bits);
   flowControl: 0 none, 1 hardware. */
int32_t XR21B142x_SetUartConfig(uint32_t handle, uint32_t baudRate, uint8_t dataBits,
                                uint8_t parity, uint8_t stopBits, uint8_t flowControl)
{
    struct port *p;
    if (baudRate == 0 || dataBits < 5 || dataBits > 9 || parity > 4 || stopBits > 1 || flowControl > 1)
        return XR21B142x_INVALID_PARAMETER;
    if (!(p = enter(handle))) return XR21B142x_INVALID_PARAMETER;
    p->baud_rate = baudRate;
    p->flow_control = flowControl;
    p->frame_half_bits = 2 * (1 + dataBits + (parity != 0)) + (stopBits == 0 ? 2 : dataBits == 5 ? 3 : 4);
    leave(p);
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_GetSiliconId(uint32_t handle, uint16_t *siliconId, uint8_t *siliconRev)
{
    struct port *p = enter(handle);
    if (!p) return XR21B142x_INVALID_PARAMETER;
    *siliconId = p->entry.silicon_id;
    *siliconRev = p->entry.silicon_rev;
    leave(p);
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_CancelIo(uint32_t handle)
{
    struct port *p = enter(handle);
    if (!p) return XR21B142x_INVALID_PARAMETER;
    __atomic_add_fetch(&p->cancel_gen, 1, __ATOMIC_SEQ_CST);
    leave(p);
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_Read(uint32_t handle, void *buffer, uint32_t bytesToRead, uint32_t *bytesRead)
{
    struct port *p = enter(handle);
    int gen, stop;
    ssize_t n = -1;
    *bytesRead = 0;
    if (!p) return XR21B142x_INVALID_PARAMETER;
    gen = __atomic_load_n(&p->cancel_gen, __ATOMIC_SEQ_CST);
    while (!(stop = cancelled(p, gen))) {
        if (wait_fd(p->read_fd, POLLIN) && ((n = read(p->read_fd, buffer, bytesToRead)) >= 0 || errno != EAGAIN)) break;
    }
    leave(p);
    if (n <= 0) return stop ? XR21B142x_IO_CANCELLED : XR21B142x_IO_ERROR;
    *bytesRead = n;
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_Write(uint32_t handle, const void *buffer, uint32_t bytesToWrite, uint32_t *bytesWritten)
{
    struct port *p = enter(handle);
    int gen;
    uint64_t end;
    uint32_t done = 0;
    *bytesWritten = 0;
    if (!p) return XR21B142x_INVALID_PARAMETER;
    if (p->baud_rate == 0) {
        leave(p);
        return XR21B142x_INVALID_PARAMETER;
    }
    gen = __atomic_load_n(&p->cancel_gen, __ATOMIC_SEQ_CST);
    /* The frames' time on the wire. */
    end = now_ns() + (uint64_t)bytesToWrite * p->frame_half_bits * 500000000u / p->baud_rate;
    while (!cancelled(p, gen) && now_ns() < end) {
        uint64_t left = (end - now_ns()) / 1000;
        usleep(left < 10000 ? left : 10000);
    }
    while (!cancelled(p, gen) && done < bytesToWrite) {
        ssize_t n = write(p->write_fd, (const char *)buffer + done, bytesToWrite - done);
        if (n < 0 && errno != EAGAIN) break;
        if (n > 0) done += n;
        /* Without flow control the bytes go out all the same: what a far end that doesn't read
           has no room for is lost. */
        else if (!p->flow_control) done = bytesToWrite;
        else wait_fd(p->write_fd, POLLOUT);
    }
    leave(p);
    *bytesWritten = done;
    return done == bytesToWrite ? XR21B142x_SUCCESS : XR21B142x_IO_CANCELLED;
}

/* report[0] is the report ID; length counts it and is 1..64. */
int32_t XR21B142x_SetFeatureReport(uint32_t handle, const uint8_t *report, uint32_t length)
{
    struct port *p;
    if (length < 1 || length > REPORT_LEN || !(p = enter(handle))) return XR21B142x_INVALID_PARAMETER;
    memset(p->device->reports[report[0]], 0, REPORT_LEN);
    memcpy(p->device->reports[report[0]], report, length);
    leave(p);
    return XR21B142x_SUCCESS;
}

/* Fills report[1..length) with the stored report whose ID is report[0]: zeros before any Set. */
int32_t XR21B142x_GetFeatureReport(uint32_t handle, uint8_t *report, uint32_t length)
{
    struct port *p;
    if (length < 1 || length > REPORT_LEN || !(p = enter(handle))) return XR21B142x_INVALID_PARAMETER;
    memcpy(report + 1, p->device->reports[report[0]] + 1, length - 1);
    leave(p);
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_SetRegister(uint32_t handle, uint16_t address, uint16_t value)
{
    struct port *p = enter(handle);
    if (!p) return XR21B142x_INVALID_PARAMETER;
    p->device->registers[address] = value;
    leave(p);
    return XR21B142x_SUCCESS;
}

int32_t XR21B142x_GetRegister(uint32_t handle, uint16_t address, uint16_t *value)
{
    struct port *p = enter(handle);
    if (!p) return XR21B142x_INVALID_PARAMETER;
    *value = p->device->registers[address];
    leave(p);
    return XR21B142x_SUCCESS;
}
