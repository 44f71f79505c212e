// Stand-in for the maker's native image library SWANImageLib, written for these Linux machines
// (Debian, OpenCV 4.6, Mono with libgdiplus): a plain working form of each entry point the program calls.

#include <opencv2/core.hpp>
#include <opencv2/imgcodecs.hpp>
#include <opencv2/imgproc.hpp>

#include <dlfcn.h>

#include <algorithm>
#include <cmath>
#include <fstream>
#include <vector>

#define SW_EXPORT extern "C" __attribute__((visibility("default")))

namespace {

// Structs as ImageLib.cs declares them (Pack = 8 equals the natural layout here).
struct CvPointC { int x, y; };
struct CvPoint2D32fC { float x, y; };
struct CvSizeC { int width, height; };
struct DetectedPoint { CvPointC point4_[4]; };
struct DetectMarkerPoint { CvPointC point[40]; int nPointCnt; };

struct SquareDetectionParams {
	int binResolution_;
	double perimeterAdjustment_;
	CvPointC containedPosition_;
	CvSizeC minimumSize_;
	CvSizeC maximumSize_;
	int edgeBinThreshold_;
	int edgeGaussianFilterSize_;
	int debugPreviewWaitTime_;
	int docModeFindSquares_binResolution_;
	double docModeFindSquares_perimeterAdjustment_;
	double docModeFindSquares_cannyThreshold1_;
	double docModeFindSquares_cannyThreshold2_;
	int docModeFindSquares_cannyApertureSize_;
	int docModeFindSquares_edgeAvgBinThreshold_;
	int docModeFindSquares_smoothGaussianParam1_;
	int docModeFindSquares_smoothGaussianParam2_;
	int docModeFindSquares_smoothGaussianParam3_;
	int docModeFindSquares_smoothGaussianParam4_;
	double curvatureDistance_;
	double curvatureThreshold_;
	int ignoreRangeX_;
	int ignoreRangeY_;
};
struct SWANImageLibSettings { SquareDetectionParams squareDetectionParams_; };

static_assert(sizeof(CvPointC) == 8 && sizeof(CvPoint2D32fC) == 8, "point size");
static_assert(sizeof(DetectedPoint) == 32 && sizeof(DetectMarkerPoint) == 324, "detection size");
static_assert(sizeof(SWANImageLibSettings) == 128, "settings size");

const float MASTER_W = 640.0f, MASTER_H = 480.0f;  // preview/outline coordinate space
const int BOOK_POINTS = 222, SEGMENTS = 15, RIGHT_PAGE = 65;
const int PAGE_LEFT = 1, PAGE_RIGHT = 2, PAGE_BOTH = 3;
const int MARKER_POINTS = 40;

SWANImageLibSettings g_settings = {};

typedef std::vector<cv::Point2f> Quad;  // top-left, top-right, bottom-right, bottom-left

// Runs an entry point body; any exception becomes a failure instead of crossing the boundary.
template <class F> int guarded(F body)
{
	try { return body() ? 1 : 0; } catch (...) { return 0; }
}

cv::Point2f fromMaster(float x, float y, const cv::Size& s) { return cv::Point2f(x * s.width / MASTER_W, y * s.height / MASTER_H); }
cv::Point2f toMaster(const cv::Point2f& p, const cv::Size& s) { return cv::Point2f(p.x * MASTER_W / s.width, p.y * MASTER_H / s.height); }
CvPointC toCvPoint(const cv::Point2f& p) { return CvPointC{ (int)std::lround(p.x), (int)std::lround(p.y) }; }

cv::Mat readFile(const char* path) { return (path && std::ifstream(path).good()) ? cv::imread(path, cv::IMREAD_COLOR) : cv::Mat(); }
bool writeFile(const char* path, const cv::Mat& img) { return path && !img.empty() && cv::imwrite(path, img); }

// ---- hBitmap under Mono: a libgdiplus GpBitmap*, read and then disposed through libgdiplus. ----
struct Gdip {
	int (*width)(void*, unsigned*);
	int (*height)(void*, unsigned*);
	int (*lock)(void*, const int*, unsigned, int, void*);
	int (*unlock)(void*, void*);
	int (*dispose)(void*);
};

const Gdip* gdip()
{
	static const Gdip g = [] {
		Gdip r = {};
		void* lib = dlopen("libgdiplus.so.0", RTLD_NOW);
		if (!lib) lib = dlopen("libgdiplus.so", RTLD_NOW);
		if (lib) {
			r.width = (int (*)(void*, unsigned*))dlsym(lib, "GdipGetImageWidth");
			r.height = (int (*)(void*, unsigned*))dlsym(lib, "GdipGetImageHeight");
			r.lock = (int (*)(void*, const int*, unsigned, int, void*))dlsym(lib, "GdipBitmapLockBits");
			r.unlock = (int (*)(void*, void*))dlsym(lib, "GdipBitmapUnlockBits");
			r.dispose = (int (*)(void*))dlsym(lib, "GdipDisposeImage");
		}
		return r;
	}();
	return (g.width && g.height && g.lock && g.unlock && g.dispose) ? &g : nullptr;
}

// Copies the bitmap into a BGR image and disposes it (the caller hands it over).
cv::Mat readHBitmap(void* hBitmap)
{
	const Gdip* g = gdip();
	if (!hBitmap || !g) return cv::Mat();
	struct Disposer { const Gdip* g; void* h; ~Disposer() { g->dispose(h); } } disposer{ g, hBitmap };
	unsigned w = 0, h = 0;
	if (g->width(hBitmap, &w) != 0 || g->height(hBitmap, &h) != 0 || w == 0 || h == 0) return cv::Mat();
	const int rect[4] = { 0, 0, (int)w, (int)h };
	alignas(16) unsigned char data[256] = {};  // BitmapData: Width, Height, Stride, PixelFormat, Scan0, ... (libgdiplus' is larger)
	if (g->lock(hBitmap, rect, 1 /* ImageLockModeRead */, 0x26200A /* 32bppARGB */, data) != 0) return cv::Mat();
	int stride = *reinterpret_cast<int*>(data + 8);
	void* scan0 = *reinterpret_cast<void**>(data + 16);
	cv::Mat bgr;
	cv::cvtColor(cv::Mat((int)h, (int)w, CV_8UC4, scan0, (size_t)stride), bgr, cv::COLOR_BGRA2BGR);
	g->unlock(hBitmap, data);
	return bgr;
}

// ---- quadrilaterals ----
Quad orderQuad(const std::vector<cv::Point2f>& p)
{
	cv::Point2f c(0, 0);
	for (const auto& v : p) c += v * 0.25f;
	Quad q = p;
	std::sort(q.begin(), q.end(), [&](const cv::Point2f& a, const cv::Point2f& b) {
		return std::atan2(a.y - c.y, a.x - c.x) < std::atan2(b.y - c.y, b.x - c.x);  // clockwise on screen
	});
	auto first = std::min_element(q.begin(), q.end(), [](const cv::Point2f& a, const cv::Point2f& b) { return a.x + a.y < b.x + b.y; });
	std::rotate(q.begin(), first, q.end());
	return q;
}

// The quadrilateral of a contour: its convex hull reduced to 4 corners, else its minimum-area rectangle.
Quad quadOf(const std::vector<cv::Point>& contour)
{
	std::vector<cv::Point> hull, approx;
	cv::convexHull(contour, hull);
	cv::approxPolyDP(hull, approx, 0.02 * cv::arcLength(hull, true), true);
	std::vector<cv::Point2f> p;
	if (approx.size() == 4) {
		for (const auto& v : approx) p.push_back(cv::Point2f((float)v.x, (float)v.y));
	} else {
		cv::Point2f box[4];
		cv::minAreaRect(contour).points(box);
		p.assign(box, box + 4);
	}
	return orderQuad(p);
}

// Convex quadrilaterals of the image (edges, contours, approxPolyDP), those containing `included`
// first, then largest first.
std::vector<Quad> findQuads(const cv::Mat& bgr, const cv::Point2f& included)
{
	const double scale = std::min(1.0, 800.0 / std::max(bgr.cols, bgr.rows));
	cv::Mat gray, edges;
	cv::cvtColor(bgr, gray, cv::COLOR_BGR2GRAY);
	cv::resize(gray, gray, cv::Size(), scale, scale, cv::INTER_AREA);
	cv::GaussianBlur(gray, gray, cv::Size(5, 5), 0);
	cv::Canny(gray, edges, 50, 150);
	cv::dilate(edges, edges, cv::Mat());
	std::vector<std::vector<cv::Point>> contours;
	cv::findContours(edges, contours, cv::RETR_LIST, cv::CHAIN_APPROX_SIMPLE);

	const SquareDetectionParams& s = g_settings.squareDetectionParams_;
	struct Found { Quad q; double area; bool contains; };
	std::vector<Found> found;
	for (const auto& c : contours) {
		std::vector<cv::Point> hull, approx;
		cv::convexHull(c, hull);
		cv::approxPolyDP(hull, approx, 0.02 * cv::arcLength(hull, true), true);
		double area = cv::contourArea(approx);
		if (approx.size() != 4 || !cv::isContourConvex(approx) || area < 0.01 * gray.total()) continue;
		std::vector<cv::Point2f> p;
		for (const auto& v : approx) p.push_back(cv::Point2f((float)(v.x / scale), (float)(v.y / scale)));
		Quad q = orderQuad(p);
		cv::Rect2f box = cv::boundingRect(q);
		cv::Point2f size = toMaster(cv::Point2f(box.width, box.height), bgr.size());
		if ((s.minimumSize_.width > 0 && size.x < s.minimumSize_.width) || (s.minimumSize_.height > 0 && size.y < s.minimumSize_.height) ||
			(s.maximumSize_.width > 0 && size.x > s.maximumSize_.width) || (s.maximumSize_.height > 0 && size.y > s.maximumSize_.height))
			continue;
		found.push_back(Found{ q, area, cv::pointPolygonTest(q, included, false) >= 0 });
	}
	std::stable_sort(found.begin(), found.end(), [](const Found& a, const Found& b) {
		return a.contains != b.contains ? a.contains : a.area > b.area;
	});
	// The inner and outer contour of one edge give nearly the same quad: keep one of them.
	const float near = 0.02f * std::hypot((float)bgr.cols, (float)bgr.rows);
	std::vector<Quad> quads;
	for (const auto& f : found) {
		bool duplicate = false;
		for (const auto& q : quads) {
			float d = 0;
			for (int i = 0; i < 4; i++) d = std::max(d, (float)cv::norm(q[i] - f.q[i]));
			duplicate = duplicate || d < near;
		}
		if (!duplicate) quads.push_back(f.q);
	}
	return quads;
}

cv::Mat warpQuad(const cv::Mat& img, const Quad& q)
{
	int w = (int)std::lround(std::max(cv::norm(q[1] - q[0]), cv::norm(q[2] - q[3])));
	int h = (int)std::lround(std::max(cv::norm(q[3] - q[0]), cv::norm(q[2] - q[1])));
	if (w < 2 || h < 2) return cv::Mat();
	const cv::Point2f dst[4] = { { 0, 0 }, { (float)w - 1, 0 }, { (float)w - 1, (float)h - 1 }, { 0, (float)h - 1 } };
	cv::Mat out;
	cv::warpPerspective(img, out, cv::getPerspectiveTransform(q.data(), dst), cv::Size(w, h), cv::INTER_LINEAR, cv::BORDER_REPLICATE);
	return out;
}

// ---- markers: closed loops of pen colour (saturated ink on paper) ----
std::vector<std::vector<cv::Point>> findMarkerLoops(const cv::Mat& bgr)
{
	cv::Mat hsv, ink;
	cv::cvtColor(bgr, hsv, cv::COLOR_BGR2HSV);
	cv::inRange(hsv, cv::Scalar(0, 100, 60), cv::Scalar(180, 255, 255), ink);
	cv::morphologyEx(ink, ink, cv::MORPH_CLOSE, cv::Mat());
	std::vector<std::vector<cv::Point>> contours, loops;
	std::vector<cv::Vec4i> tree;
	cv::findContours(ink, contours, tree, cv::RETR_CCOMP, cv::CHAIN_APPROX_SIMPLE);
	for (size_t i = 0; i < contours.size(); i++) {
		if (tree[i][3] >= 0) continue;  // a hole: handled through its outer contour
		int best = -1;                   // the largest hole is the inside of the loop
		for (int c = tree[i][2]; c >= 0; c = tree[c][0])
			if (best < 0 || cv::contourArea(contours[c]) > cv::contourArea(contours[best])) best = c;
		if (best < 0 || cv::contourArea(contours[best]) < 0.005 * bgr.total()) continue;
		std::vector<cv::Point> approx = contours[best];
		for (double eps = 0.005 * cv::arcLength(approx, true); approx.size() > (size_t)MARKER_POINTS; eps *= 2)
			cv::approxPolyDP(contours[best], approx, eps, true);
		loops.push_back(approx);
	}
	std::sort(loops.begin(), loops.end(), [](const std::vector<cv::Point>& a, const std::vector<cv::Point>& b) {
		return cv::contourArea(a) > cv::contourArea(b);
	});
	return loops;
}

// ---- book outlines in the 222-point layout ----
// Page loop at `base`: bottom LB->RB at 0..15, right edge up to RT at 30, top RT->LT at 30..45,
// left edge down toward LB at 46..59. top[] and bottom[] run left to right (16 points each).
void putPage(CvPoint2D32fC* pts, int base, const std::vector<cv::Point2f>& top, const std::vector<cv::Point2f>& bottom, const cv::Size& size)
{
	auto put = [&](int i, const cv::Point2f& p) { cv::Point2f m = toMaster(p, size); pts[base + i] = CvPoint2D32fC{ m.x, m.y }; };
	for (int j = 0; j <= SEGMENTS; j++) {
		float t = (float)j / SEGMENTS;
		put(j, bottom[j]);
		put(SEGMENTS + j, bottom[SEGMENTS] + (top[SEGMENTS] - bottom[SEGMENTS]) * t);
		put(2 * SEGMENTS + j, top[SEGMENTS - j]);
		if (j < SEGMENTS) put(3 * SEGMENTS + j, top[0] + (bottom[0] - top[0]) * t);
	}
}

void getPage(const CvPoint2D32fC* pts, int base, std::vector<cv::Point2f>& top, std::vector<cv::Point2f>& bottom, const cv::Size& size)
{
	top.clear();
	bottom.clear();
	for (int j = 0; j <= SEGMENTS; j++) {
		const CvPoint2D32fC& t = pts[base + 3 * SEGMENTS - j];
		const CvPoint2D32fC& b = pts[base + j];
		top.push_back(fromMaster(t.x, t.y, size));
		bottom.push_back(fromMaster(b.x, b.y, size));
	}
}

// Topmost and bottommost point of the blob in column x (a, b when the column is empty).
void columnSpan(const cv::Mat& blob, float fx, cv::Point2f& a, cv::Point2f& b)
{
	int x = std::min(std::max((int)std::lround(fx), 0), blob.cols - 1);
	int y0 = 0, y1 = blob.rows - 1;
	while (y0 < blob.rows && !blob.at<uchar>(y0, x)) y0++;
	while (y1 >= 0 && !blob.at<uchar>(y1, x)) y1--;
	if (y0 > y1) return;
	a = cv::Point2f((float)x, (float)y0);
	b = cv::Point2f((float)x, (float)y1);
}

// Top and bottom edges of a page with corners q, following the blob's outline column by column.
void pageEdges(const cv::Mat& blob, const Quad& q, std::vector<cv::Point2f>& top, std::vector<cv::Point2f>& bottom)
{
	top.assign(1, q[0]);
	bottom.assign(1, q[3]);
	for (int j = 1; j < SEGMENTS; j++) {
		float t = (float)j / SEGMENTS;
		cv::Point2f a = q[0] + (q[1] - q[0]) * t, b = q[3] + (q[2] - q[3]) * t;
		columnSpan(blob, (a.x + b.x) / 2, a, b);
		top.push_back(a);
		bottom.push_back(b);
	}
	top.push_back(q[1]);
	bottom.push_back(q[2]);
}

// Flattens one page: each output column runs straight from the top edge down to the bottom edge.
cv::Mat flattenPage(const cv::Mat& img, const std::vector<cv::Point2f>& top, const std::vector<cv::Point2f>& bottom, int h)
{
	double lenTop = 0, lenBottom = 0;
	for (int j = 0; j < SEGMENTS; j++) {
		lenTop += cv::norm(top[j + 1] - top[j]);
		lenBottom += cv::norm(bottom[j + 1] - bottom[j]);
	}
	int w = (int)std::lround(std::max(lenTop, lenBottom));
	if (w < 2 || h < 2) return cv::Mat();
	cv::Mat mapX(h, w, CV_32F), mapY(h, w, CV_32F);
	for (int u = 0; u < w; u++) {
		float s = (float)u * SEGMENTS / (w - 1);
		int k = std::min((int)s, SEGMENTS - 1);
		float f = s - k;
		cv::Point2f t = top[k] * (1 - f) + top[k + 1] * f, b = bottom[k] * (1 - f) + bottom[k + 1] * f;
		for (int v = 0; v < h; v++) {
			cv::Point2f p = t + (b - t) * ((float)v / (h - 1));
			mapX.at<float>(v, u) = p.x;
			mapY.at<float>(v, u) = p.y;
		}
	}
	cv::Mat out;
	cv::remap(img, out, mapX, mapY, cv::INTER_LINEAR, cv::BORDER_REPLICATE);
	return out;
}

}  // namespace

SW_EXPORT int SW_Initialize(const SWANImageLibSettings* settings)
{
	return guarded([&] {
		g_settings = settings ? *settings : SWANImageLibSettings{};
		return true;
	});
}

SW_EXPORT int SW_Terminate()
{
	return 1;
}

// points: 4 corners in master space. All zero (or NULL): the paper is found on the still and its
// corners are written back; otherwise the given quad is used as it is.
SW_EXPORT int SW_DetectForNormal(int /*mode*/, const char* srcPath, const char* destPath, CvPointC* points)
{
	return guarded([&] {
		cv::Mat img = readFile(srcPath);
		if (img.empty()) return false;
		bool given = false;
		for (int i = 0; points && i < 4; i++) given = given || points[i].x != 0 || points[i].y != 0;
		Quad q;
		if (given) {
			for (int i = 0; i < 4; i++) q.push_back(fromMaster((float)points[i].x, (float)points[i].y, img.size()));
		} else {
			const CvPointC& c = g_settings.squareDetectionParams_.containedPosition_;
			std::vector<Quad> quads = findQuads(img, fromMaster((float)c.x, (float)c.y, img.size()));
			if (quads.empty()) return false;
			q = quads[0];
			for (int i = 0; points && i < 4; i++) points[i] = toCvPoint(toMaster(q[i], img.size()));
		}
		return writeFile(destPath, warpQuad(img, q));
	});
}

SW_EXPORT int SW_PerspectiveForMarker(const char* srcPath, const char* destPath)
{
	return guarded([&] {
		cv::Mat img = readFile(srcPath);
		if (img.empty()) return false;
		const CvPointC& c = g_settings.squareDetectionParams_.containedPosition_;
		std::vector<Quad> quads = findQuads(img, fromMaster((float)c.x, (float)c.y, img.size()));
		return !quads.empty() && writeFile(destPath, warpQuad(img, quads[0]));
	});
}

// Cuts the inside of the outlines (master space) out of the still: the output is their bounding
// box, white outside them; the mask has the output's size, 0 (cut away) outside, 255 inside.
SW_EXPORT int SW_DetectForMarker(const DetectMarkerPoint* points, int count, const char* srcPath, const char* destPath, const char* maskDestPath)
{
	return guarded([&] {
		cv::Mat img = readFile(srcPath);
		if (img.empty() || !points) return false;
		cv::Mat mask = cv::Mat::zeros(img.size(), CV_8UC1);
		for (int i = 0; i < count; i++) {
			if (points[i].nPointCnt < 3 || points[i].nPointCnt > MARKER_POINTS) continue;
			std::vector<cv::Point> poly;
			for (int k = 0; k < points[i].nPointCnt; k++) {
				cv::Point2f p = fromMaster((float)points[i].point[k].x, (float)points[i].point[k].y, img.size());
				poly.push_back(cv::Point((int)std::lround(p.x), (int)std::lround(p.y)));
			}
			cv::fillPoly(mask, std::vector<std::vector<cv::Point>>{ poly }, cv::Scalar(255));
		}
		cv::Rect box = cv::boundingRect(mask);
		if (box.area() == 0) return false;
		cv::Mat out = img(box).clone(), keep = mask(box);
		out.setTo(cv::Scalar(255, 255, 255), keep == 0);
		return writeFile(destPath, out) && writeFile(maskDestPath, keep);
	});
}

// Flattens the page(s) of pageType between their top and bottom edges; Both puts them side by side.
SW_EXPORT int SW_CorrectDistortionForBook(int pageType, const char* srcPath, const char* destPath, CvPoint2D32fC* points)
{
	return guarded([&] {
		cv::Mat img = readFile(srcPath);
		if (img.empty() || !points || pageType < PAGE_LEFT || pageType > PAGE_BOTH) return false;
		std::vector<std::vector<cv::Point2f>> tops, bottoms;
		double h = 0;
		for (int base : { 0, RIGHT_PAGE }) {
			if (!(pageType & (base == 0 ? PAGE_LEFT : PAGE_RIGHT))) continue;
			tops.emplace_back();
			bottoms.emplace_back();
			getPage(points, base, tops.back(), bottoms.back(), img.size());
			h = std::max(h, std::max(cv::norm(bottoms.back()[0] - tops.back()[0]), cv::norm(bottoms.back()[SEGMENTS] - tops.back()[SEGMENTS])));
		}
		std::vector<cv::Mat> pages;
		for (size_t i = 0; i < tops.size(); i++) {
			pages.push_back(flattenPage(img, tops[i], bottoms[i], (int)std::lround(h)));
			if (pages.back().empty()) return false;
		}
		cv::Mat out;
		cv::hconcat(pages, out);
		return writeFile(destPath, out);
	});
}

// Trims the near-white margin of the image and writes it back as BMP (to pathDst, or in place);
// a marker page (passed as the mask) keeps its size and gets a plain white margin instead.
SW_EXPORT int SW_Trimming(const char* pathOrg, const char* pathMask, const char* pathDst)
{
	return guarded([&] {
		const char* path = pathOrg ? pathOrg : pathMask;
		cv::Mat img = readFile(path);
		if (img.empty()) return false;
		cv::Mat empty;
		cv::inRange(img, cv::Scalar(250, 250, 250), cv::Scalar(255, 255, 255), empty);
		cv::Rect box = cv::boundingRect(empty == 0);
		if (box.area() == 0) box = cv::Rect(0, 0, img.cols, img.rows);
		if (!pathOrg) {
			// A marker page keeps its size, so that its clip mask still lines up: the margin
			// is made plain white instead of being cut away.
			cv::Mat page(img.size(), img.type(), cv::Scalar(255, 255, 255));
			img(box).copyTo(page(box));
			img = page;
			box = cv::Rect(0, 0, img.cols, img.rows);
		}
		std::vector<uchar> bmp;
		if (!cv::imencode(".bmp", img(box), bmp)) return false;
		std::ofstream file(pathDst ? pathDst : path, std::ios::binary | std::ios::trunc);
		file.write(reinterpret_cast<const char*>(bmp.data()), (std::streamsize)bmp.size());
		return (bool)file;
	});
}

// Preview: quadrilaterals of the frame, in master space, those containing includedPoint first.
// count: capacity in, number written out.
SW_EXPORT int SW_DetectSquareMulti(int /*mode*/, void* hBitmap, const CvPointC* includedPoint, DetectedPoint* points, int* count)
{
	int capacity = (count && points) ? *count : 0;
	if (count) *count = 0;
	return guarded([&] {
		cv::Mat img = readHBitmap(hBitmap);
		if (img.empty()) return false;
		cv::Point2f inc = includedPoint ? fromMaster((float)includedPoint->x, (float)includedPoint->y, img.size()) : cv::Point2f(-1, -1);
		std::vector<Quad> quads = findQuads(img, inc);
		int n = std::min(capacity, (int)quads.size());
		for (int i = 0; i < n; i++)
			for (int k = 0; k < 4; k++) points[i].point4_[k] = toCvPoint(toMaster(quads[i][k], img.size()));
		if (count) *count = n;
		return n > 0;
	});
}

// Preview: closed pen-colour loops of the frame, up to 40 points each, in master space.
SW_EXPORT int SW_DetectMarkerForPreview(void* hBitmap, DetectMarkerPoint* points, int* count)
{
	int capacity = (count && points) ? *count : 0;
	if (count) *count = 0;
	return guarded([&] {
		cv::Mat img = readHBitmap(hBitmap);
		if (img.empty()) return false;
		std::vector<std::vector<cv::Point>> loops = findMarkerLoops(img);
		int n = std::min(capacity, (int)loops.size());
		for (int i = 0; i < n; i++) {
			points[i] = DetectMarkerPoint{};
			points[i].nPointCnt = (int)loops[i].size();
			for (size_t k = 0; k < loops[i].size(); k++)
				points[i].point[k] = toCvPoint(toMaster(cv::Point2f(loops[i][k]), img.size()));
		}
		if (count) *count = n;
		return n > 0;
	});
}

// Preview: the light page(s) on the dark ground. Two large blobs are the two pages; one blob wider
// than high is an open book split at its middle; else it is the left or right page by its position.
// A default outline of two facing pages in the middle of the 640x480 frame, for a book whose
// outline was not found.
SW_EXPORT int SW_GetDefaultBookPoints(CvPoint2D32fC* points)
{
	return guarded([&] {
		if (!points) return false;
		std::fill(points, points + BOOK_POINTS, CvPoint2D32fC{ 0, 0 });
		const float left = 80, middle = MASTER_W / 2.0f, right = MASTER_W - 80.0f, upper = 60, lower = MASTER_H - 60.0f;
		for (int page = 0; page < 2; page++) {
			float x0 = page == 0 ? left : middle, x1 = page == 0 ? middle : right;
			std::vector<cv::Point2f> top, bottom;
			for (int j = 0; j <= SEGMENTS; j++) {
				float x = x0 + (x1 - x0) * j / SEGMENTS;
				top.emplace_back(x, upper);
				bottom.emplace_back(x, lower);
			}
			putPage(points, page == 0 ? 0 : RIGHT_PAGE, top, bottom, cv::Size((int)MASTER_W, (int)MASTER_H));
		}
		return true;
	});
}

SW_EXPORT int SW_DetectBookForPreview(void* hBitmap, const CvPointC* /*includedPoint*/, CvPoint2D32fC* points, int* pageType)
{
	return guarded([&] {
		cv::Mat img = readHBitmap(hBitmap);
		if (img.empty() || !points || !pageType) return false;
		std::fill(points, points + BOOK_POINTS, CvPoint2D32fC{ 0, 0 });
		cv::Mat gray, bin;
		cv::cvtColor(img, gray, cv::COLOR_BGR2GRAY);
		cv::GaussianBlur(gray, gray, cv::Size(5, 5), 0);
		cv::threshold(gray, bin, 0, 255, cv::THRESH_BINARY | cv::THRESH_OTSU);
		cv::morphologyEx(bin, bin, cv::MORPH_OPEN, cv::getStructuringElement(cv::MORPH_RECT, cv::Size(5, 5)));
		std::vector<std::vector<cv::Point>> contours;
		cv::findContours(bin, contours, cv::RETR_EXTERNAL, cv::CHAIN_APPROX_NONE);
		std::sort(contours.begin(), contours.end(), [](const std::vector<cv::Point>& a, const std::vector<cv::Point>& b) {
			return cv::contourArea(a) > cv::contourArea(b);
		});
		if (contours.empty() || cv::contourArea(contours[0]) < 0.05 * img.total()) return false;
		bool two = contours.size() > 1 && cv::contourArea(contours[1]) >= cv::contourArea(contours[0]) / 3;
		if (two && quadOf(contours[1])[0].x < quadOf(contours[0])[0].x) std::swap(contours[0], contours[1]);

		std::vector<cv::Mat> blobs;
		for (int i = 0; i < (two ? 2 : 1); i++) {
			blobs.push_back(cv::Mat::zeros(img.size(), CV_8UC1));
			cv::drawContours(blobs.back(), contours, i, cv::Scalar(255), cv::FILLED);
		}
		std::vector<cv::Point2f> top, bottom;
		Quad q = quadOf(contours[0]);
		if (two) {
			pageEdges(blobs[0], q, top, bottom);
			putPage(points, 0, top, bottom, img.size());
			pageEdges(blobs[1], quadOf(contours[1]), top, bottom);
			putPage(points, RIGHT_PAGE, top, bottom, img.size());
			*pageType = PAGE_BOTH;
		} else if (cv::norm(q[1] - q[0]) + cv::norm(q[2] - q[3]) > cv::norm(q[3] - q[0]) + cv::norm(q[2] - q[1])) {
			cv::Point2f midTop = (q[0] + q[1]) * 0.5f, midBottom = (q[3] + q[2]) * 0.5f;
			columnSpan(blobs[0], (midTop.x + midBottom.x) / 2, midTop, midBottom);
			pageEdges(blobs[0], Quad{ q[0], midTop, midBottom, q[3] }, top, bottom);
			putPage(points, 0, top, bottom, img.size());
			pageEdges(blobs[0], Quad{ midTop, q[1], q[2], midBottom }, top, bottom);
			putPage(points, RIGHT_PAGE, top, bottom, img.size());
			*pageType = PAGE_BOTH;
		} else {
			bool left = (q[0].x + q[1].x + q[2].x + q[3].x) / 4 < img.cols / 2.0f;
			pageEdges(blobs[0], q, top, bottom);
			putPage(points, left ? 0 : RIGHT_PAGE, top, bottom, img.size());
			*pageType = left ? PAGE_LEFT : PAGE_RIGHT;
		}
		return true;
	});
}
