/*
 * Stand-in for the host program's native library micapsBaseA.dll: the grid file readers and
 * the contour tracer and band filler that the plug-in calls (readMicaps4, readMicapsData11,
 * contour2D, micapsCntrShad).
 * Each function returns a buffer the library keeps until its next call.
 * Built by the stub project into libmicapsBaseA.so, the name Mono looks up for micapsBaseA.dll.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static float *buffer = NULL;
static size_t bufferSize = 0;

static float *reserve(size_t n)
{
    if (n > bufferSize)
    {
        float *b = realloc(buffer, n * sizeof(float));
        if (b == NULL)
            return NULL;
        buffer = b;
        bufferSize = n;
    }
    return buffer;
}

static float failed = -1;

/* Reads count numbers into values; 0 when the file ends first. */
static int readNumbers(FILE *f, float *values, size_t count)
{
    size_t i;
    for (i = 0; i < count; i++)
        if (fscanf(f, "%f", &values[i]) != 1)
            return 0;
    return 1;
}

/* Opens a file named in the Windows form (a backslash counts as a separator) and skips its first
   line, "diamond n description". */
static FILE *openGrid(const char *filename)
{
    char path[4096];
    size_t i;
    int c;
    FILE *f;
    for (i = 0; filename[i] != 0 && i < sizeof(path) - 1; i++)
        path[i] = filename[i] == '\\' ? '/' : filename[i];
    path[i] = 0;
    f = fopen(path, "r");
    if (f == NULL)
        return NULL;
    while ((c = fgetc(f)) != EOF && c != '\n')
        ;
    return f;
}

/*
 * Diamond 4: 19 header numbers (year month day hour lead level lonStep latStep startLon endLon
 * startLat endLat lonCount latCount contourStep contourStart contourEnd smooth bold), then
 * lonCount * latCount values. Buffer: status, isize, jsize, startLon, startLat, endLon, endLat,
 * lonStep, latStep, max, min, values.
 */
float *readMicaps4(const char *filename)
{
    float head[19];
    float *out;
    size_t n, i;
    FILE *f = openGrid(filename);
    if (f == NULL)
        return &failed;
    if (!readNumbers(f, head, 19) || head[12] < 1 || head[13] < 1)
    {
        fclose(f);
        return &failed;
    }
    n = (size_t)head[12] * (size_t)head[13];
    out = reserve(11 + n);
    if (out == NULL || !readNumbers(f, out + 11, n))
    {
        fclose(f);
        return &failed;
    }
    fclose(f);
    out[0] = 0;
    out[1] = head[12];
    out[2] = head[13];
    out[3] = head[8];
    out[4] = head[10];
    out[5] = head[9];
    out[6] = head[11];
    out[7] = head[6];
    out[8] = head[7];
    out[9] = out[10] = out[11];
    for (i = 0; i < n; i++)
    {
        if (out[11 + i] > out[9]) out[9] = out[11 + i];
        if (out[11 + i] < out[10]) out[10] = out[11 + i];
    }
    return out;
}

/*
 * Diamond 11: 14 header numbers (year month day hour lead level lonStep latStep startLon endLon
 * startLat endLat lonCount latCount), then the u values and the v values. Buffer: status, the 14
 * numbers, u values, v values.
 */
float *readMicapsData11(const char *filename)
{
    float head[14];
    float *out;
    size_t n;
    FILE *f = openGrid(filename);
    if (f == NULL)
        return &failed;
    if (!readNumbers(f, head, 14) || head[12] < 1 || head[13] < 1)
    {
        fclose(f);
        return &failed;
    }
    n = (size_t)head[12] * (size_t)head[13];
    out = reserve(15 + 2 * n);
    if (out == NULL || !readNumbers(f, out + 15, 2 * n))
    {
        fclose(f);
        return &failed;
    }
    fclose(f);
    out[0] = 0;
    memcpy(out + 1, head, sizeof(head));
    return out;
}

/*
 * Contour tracing. The crossings of one level lie on grid edges: edge id e < (isiz-1)*jsiz is
 * the edge from (i, j) to (i+1, j) with e = i + j*(isiz-1); the others are the edges from
 * (i, j) to (i, j+1). Each cell joins the crossings on its edges in pairs; since every edge
 * belongs to at most two cells, following the pairs from edge to edge gives the polylines.
 */
static int isiz_, jsiz_;
static const float *grid_;

static int edgeCount(void)
{
    return (isiz_ - 1) * jsiz_ + isiz_ * (jsiz_ - 1);
}

static void edgeEnds(int e, int *i0, int *j0, int *i1, int *j1)
{
    int h = (isiz_ - 1) * jsiz_;
    if (e < h)
    {
        *i0 = e % (isiz_ - 1); *j0 = e / (isiz_ - 1);
        *i1 = *i0 + 1; *j1 = *j0;
    }
    else
    {
        e -= h;
        *i0 = e % isiz_; *j0 = e / isiz_;
        *i1 = *i0; *j1 = *j0 + 1;
    }
}

/* The crossing of level on edge e, in grid positions, or 0 when it does not cross. */
static int crossing(int e, float level, float *x, float *y)
{
    int i0, j0, i1, j1;
    float a, b, t;
    edgeEnds(e, &i0, &j0, &i1, &j1);
    a = grid_[i0 + j0 * isiz_];
    b = grid_[i1 + j1 * isiz_];
    if ((a >= level) == (b >= level))
        return 0;
    t = (level - a) / (b - a);
    *x = i0 + t * (i1 - i0);
    *y = j0 + t * (j1 - j0);
    return 1;
}

/* Appends v to the buffer at filled, growing it as needed. */
static size_t filled;
static int put(float v)
{
    if (filled >= bufferSize && reserve(bufferSize * 2 + 64) == NULL)
        return 0;
    buffer[filled++] = v;
    return 1;
}

/* Ends the buffer: the end record (-1, 0, 0), zeros zeros and the n grid values, then the total
   count in [0]. NULL when ok is already 0 or the buffer cannot grow. */
static float *finish(int ok, int zeros, const float *grid, int n)
{
    int k;
    ok = ok && put(-1) && put(0) && put(0);
    for (k = 0; k < zeros && ok; k++)
        ok = put(0);
    for (k = 0; k < n && ok; k++)
        ok = put(grid[k]);
    if (!ok)
        return NULL;
    buffer[0] = (float)filled;
    return buffer;
}

float *contour2D(const float *grid, float hund, int isiz, int jsiz, int mode, float startv, float endv,
                 float interval, const float *anaValue, int LineNum, float StartLon, float StartLat,
                 float LonInterval, float LatInterval)
{
    int edges, lv, i, j, k, s, ok = 1;
    int *link, *used;
    float x, y;

    if (isiz < 2 || jsiz < 2)
        return NULL;
    isiz_ = isiz; jsiz_ = jsiz; grid_ = grid;
    edges = edgeCount();
    /* link[2e], link[2e+1]: the edges joined to edge e, -1 for none */
    link = malloc(sizeof(int) * 2 * edges);
    used = malloc(sizeof(int) * edges);
    if (link == NULL || used == NULL)
        ok = 0;
    filled = 0;
    ok = ok && put(0) && put(0);
    for (lv = 0; lv < LineNum && ok; lv++)
    {
        float level = anaValue[lv];
        for (k = 0; k < 2 * edges; k++) link[k] = -1;
        for (k = 0; k < edges; k++) used[k] = 0;
        for (j = 0; j < jsiz - 1; j++)
        {
            for (i = 0; i < isiz - 1; i++)
            {
                /* the cell's edges in turn: bottom, right, top, left */
                int h = (isiz - 1) * jsiz;
                int cell[4], hit[4], n = 0;
                float v[4];
                v[0] = grid[i + j * isiz]; v[1] = grid[i + 1 + j * isiz];
                v[2] = grid[i + 1 + (j + 1) * isiz]; v[3] = grid[i + (j + 1) * isiz];
                if (v[0] == hund || v[1] == hund || v[2] == hund || v[3] == hund)
                    continue;
                cell[0] = i + j * (isiz - 1);
                cell[1] = h + (i + 1) + j * isiz;
                cell[2] = i + (j + 1) * (isiz - 1);
                cell[3] = h + i + j * isiz;
                for (k = 0; k < 4; k++)
                    if (crossing(cell[k], level, &x, &y))
                        hit[n++] = cell[k];
                if (n == 4)
                {
                    /* saddle: the pairs bottom-right and top-left cut off the corners (i+1, j)
                       and (i, j+1); when the centre is on their side, cut off the other two */
                    float centre = (v[0] + v[1] + v[2] + v[3]) / 4;
                    if ((centre >= level) != (v[0] >= level))
                    {
                        int t = hit[0]; hit[0] = hit[1]; hit[1] = hit[2]; hit[2] = hit[3]; hit[3] = t;
                    }
                }
                for (k = 0; k + 1 < n; k += 2)
                {
                    int a = hit[k], b = hit[k + 1];
                    link[2 * a + (link[2 * a] >= 0)] = b;
                    link[2 * b + (link[2 * b] >= 0)] = a;
                }
            }
        }
        /* open lines first (their ends have one link), then the closed ones */
        for (s = 0; s < 2 && ok; s++)
        {
            for (k = 0; k < edges && ok; k++)
            {
                int prev = -1, e = k, points = 0;
                size_t head = filled;
                if (used[k] || link[2 * k] < 0 || (s == 0 && link[2 * k + 1] >= 0))
                    continue;
                ok = put(0) && put(level) && put((float)lv);
                while (ok && e >= 0 && !used[e])
                {
                    int next = link[2 * e] != prev ? link[2 * e] : link[2 * e + 1];
                    used[e] = 1;
                    crossing(e, level, &x, &y);
                    ok = put(StartLon + x * LonInterval) && put(StartLat + y * LatInterval);
                    points++;
                    prev = e;
                    e = next;
                }
                if (ok && e == k)
                {
                    /* a closed line ends where it began */
                    ok = put(buffer[head + 3]) && put(buffer[head + 4]);
                    points++;
                }
                if (ok)
                    buffer[head] = (float)points;
            }
        }
    }
    free(link);
    free(used);
    return finish(ok, 9, grid, isiz * jsiz);
}

/*
 * Filled bands. Each cell is split into two triangles, inside which the value is linear, so a
 * triangle clipped to a band's range is a convex polygon and the polygons of all bands tile the
 * grid. Band k holds the values from vs[k] up to vs[k+1]; band 0 also takes those below vs[0],
 * the last band everything from vs[lvs-1] up.
 */

/* Keeps the part of the polygon in (n points of x, y, value) where the value is at least level
   (above) or at most level (!above); writes it to out and returns its point count. */
static int clip(const float *in, int n, float level, int above, float *out)
{
    int k, m = 0;
    for (k = 0; k < n; k++)
    {
        const float *a = in + 3 * k, *b = in + 3 * ((k + 1) % n);
        int inA = above ? a[2] >= level : a[2] <= level;
        int inB = above ? b[2] >= level : b[2] <= level;
        if (inA)
        {
            memcpy(out + 3 * m, a, 3 * sizeof(float));
            m++;
        }
        if (inA != inB)
        {
            float t = (level - a[2]) / (b[2] - a[2]);
            out[3 * m] = a[0] + t * (b[0] - a[0]);
            out[3 * m + 1] = a[1] + t * (b[1] - a[1]);
            out[3 * m + 2] = level;
            m++;
        }
    }
    return m;
}

/*
 * Buffer: total count, 0, then per polygon its point count, vs[k], clrs[k] and the x,y pairs,
 * an end record (-1, 0, 0), 7 zeros and the grid. Each edge is written as 8 equal pieces, so
 * that the spline the plug-in draws through the points stays on the straight edges.
 */
float *micapsCntrShad(const float *r, int isiz, int jsiz, const float *vs, const int *clrs, int lvs,
                      float u, float StartLon, float StartLat, float LonInterval, float LatInterval,
                      int jplus)
{
    int i, j, k, t, n, m, p, ok;

    if (isiz < 2 || jsiz < 2 || lvs < 1)
        return NULL;
    filled = 0;
    ok = put(0) && put(0);
    for (k = 0; k < lvs && ok; k++)
    {
        for (j = 0; j < jsiz - 1 && ok; j++)
        {
            for (i = 0; i < isiz - 1 && ok; i++)
            {
                /* the corners (i, j), (i+1, j), (i+1, j+1), (i, j+1) as x, y, value */
                float c[12], a[24], b[24];
                c[0] = c[9] = (float)i; c[3] = c[6] = (float)(i + 1);
                c[1] = c[4] = (float)j; c[7] = c[10] = (float)(j + 1);
                c[2] = r[i + j * isiz]; c[5] = r[i + 1 + j * isiz];
                c[8] = r[i + 1 + (j + 1) * isiz]; c[11] = r[i + (j + 1) * isiz];
                if (c[2] == u || c[5] == u || c[8] == u || c[11] == u)
                    continue;
                /* the triangles of corners 0, 1, 2 and 0, 2, 3 */
                for (t = 0; t < 2 && ok; t++)
                {
                    memcpy(a, c, 3 * sizeof(float));
                    memcpy(a + 3, c + 3 * (t + 1), 6 * sizeof(float));
                    n = 3;
                    if (k > 0)
                    {
                        n = clip(a, n, vs[k], 1, b);
                        memcpy(a, b, 3 * n * sizeof(float));
                    }
                    if (k < lvs - 1)
                    {
                        n = clip(a, n, vs[k + 1], 0, b);
                        memcpy(a, b, 3 * n * sizeof(float));
                    }
                    /* drop repeated points; what is left of fewer than 3 has no area */
                    m = 0;
                    for (p = 0; p < n; p++)
                    {
                        if (m > 0 && a[3 * p] == a[3 * (m - 1)] && a[3 * p + 1] == a[3 * (m - 1) + 1])
                            continue;
                        a[3 * m] = a[3 * p];
                        a[3 * m + 1] = a[3 * p + 1];
                        m++;
                    }
                    if (m > 1 && a[0] == a[3 * (m - 1)] && a[1] == a[3 * (m - 1) + 1])
                        m--;
                    if (m < 3)
                        continue;
                    ok = put((float)(8 * m)) && put(vs[k]) && put((float)clrs[k]);
                    for (p = 0; p < 8 * m && ok; p++)
                    {
                        /* point p % 8 eighths of the way along the edge from corner p / 8 */
                        const float *e0 = a + 3 * (p / 8), *e1 = a + 3 * ((p / 8 + 1) % m);
                        float f = (p % 8) / 8.0f;
                        ok = put(StartLon + (e0[0] + f * (e1[0] - e0[0])) * LonInterval)
                            && put(StartLat + (e0[1] + f * (e1[1] - e0[1])) * LatInterval);
                    }
                }
            }
        }
    }
    return finish(ok, 7, r, isiz * jsiz);
}
