// Stand-in for lwhelper.dll, the native helper of the host 3D program, which the program reaches
// through src/RenraRen/externals.cs. The host's archives and renderer can't be had, so this keeps
// archives in a plain format of its own:
// - an archive is a folder; its subfolders are the archive's folders;
// - a material is a text file in its folder, named as the material: one line per parameter
//   ("<index> <type> <values>"), then a line "template" and the material's template text whole.
// Paths: file names are taken relative to the folder given to InitLW, '\' read as '/'. Material
// paths are "//<archive as opened>/<folder>/<name>" or relative to the archive. Strings handed
// out are freed by the caller with Marshal.FreeBSTR, so each is one malloc'd block of a 4-byte
// length, the text and its NUL. The renderer is not rebuilt: MEPaint draws nothing and a
// thumbnail is filled with the material's first colour parameter (grey without one).
#include <algorithm>
#include <cstdint>
#include <cstdlib>
#include <cstring>
#include <filesystem>
#include <fstream>
#include <map>
#include <sstream>
#include <string>
#include <vector>

namespace fs = std::filesystem;
typedef int BOOL;

extern "C" {
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char* scan0, void** bitmap);
int GdipGetImageGraphicsContext(void* image, void** graphics);
int GdipGraphicsClear(void* graphics, unsigned int color);
int GdipDeleteGraphics(void* graphics);
}

namespace {

const int PixelFormat32bppARGB = 0x0026200A;

struct Archive {
    std::string name;
    fs::path dir;
    std::vector<fs::path> folders, materials;
    size_t folder = 0, material = 0;
};

struct Parameter {
    std::string type, values;
};

struct Material {
    std::map<int, Parameter> parameters;
    std::string templatexml;
};

struct Editor {
    fs::path file;
    Material material;
};

fs::path root;
std::map<int, Archive> archives;
std::map<int, Editor> editors;
int nexthandle = 1;

char* bstr(const std::string& text)
{
    uint32_t length = text.size();
    char* block = static_cast<char*>(malloc(4 + length + 1));
    memcpy(block, &length, 4);
    memcpy(block + 4, text.c_str(), length + 1);
    return block + 4;
}

std::string slashes(std::string text)
{
    std::replace(text.begin(), text.end(), '\\', '/');
    return text;
}

fs::path file(const char* name)
{
    fs::path path = slashes(name ? name : "");
    return path.is_absolute() ? path : root / path;
}

// The folder or material a path names inside the archive folder dir.
fs::path resolve(const fs::path& dir, const char* path)
{
    std::string rest = path ? path : "";
    if (rest.compare(0, 2, "//") == 0) {
        size_t end = rest.find('/', 2);
        rest = end == std::string::npos ? "" : rest.substr(end);
    }
    fs::path result = dir;
    std::stringstream parts(slashes(rest));
    std::string part;
    while (std::getline(parts, part, '/'))
        if (!part.empty())
            result /= part;
    return result;
}

Archive* archive(int handle)
{
    auto found = archives.find(handle);
    return found == archives.end() ? nullptr : &found->second;
}

Editor* editor(int handle)
{
    auto found = editors.find(handle);
    return found == editors.end() ? nullptr : &found->second;
}

std::string pathin(const Archive& a, const fs::path& item)
{
    return "//" + a.name + "/" + fs::relative(item, a.dir).generic_string();
}

bool ismaterial(const fs::path& path)
{
    return fs::is_regular_file(path) && path.filename().string()[0] != '.';
}

bool read(const fs::path& path, Material& material)
{
    std::ifstream in(path);
    if (!in)
        return false;
    std::string line;
    while (std::getline(in, line) && line != "template") {
        std::istringstream fields(line);
        int index;
        Parameter parameter;
        if (!(fields >> index >> parameter.type))
            continue;
        std::getline(fields >> std::ws, parameter.values);
        material.parameters[index] = parameter;
    }
    std::stringstream rest;
    rest << in.rdbuf();
    material.templatexml = rest.str();
    return true;
}

bool write(const fs::path& path, const Material& material)
{
    std::ofstream out(path);
    for (const auto& p : material.parameters)
        out << p.first << ' ' << p.second.type << ' ' << p.second.values << '\n';
    out << "template\n" << material.templatexml;
    return bool(out);
}

// The first count numbers of a parameter.
bool numbers(int handle, int index, int count, float* values)
{
    Editor* e = editor(handle);
    if (!e || !e->material.parameters.count(index))
        return false;
    std::istringstream in(e->material.parameters[index].values);
    for (int i = 0; i < count; i++)
        if (!(in >> values[i]))
            return false;
    return true;
}

BOOL set(int handle, int index, const char* type, const std::string& values)
{
    Editor* e = editor(handle);
    if (!e)
        return 0;
    e->material.parameters[index] = Parameter{type, values};
    return 1;
}

std::string join(float a, float b, float c)
{
    std::ostringstream out;
    out << a << ' ' << b << ' ' << c;
    return out.str();
}

} // namespace

extern "C" {

BOOL InitLW(const char* dirName)
{
    root = slashes(dirName ? dirName : "");
    return fs::is_directory(root);
}

void UninitLW()
{
    archives.clear();
    editors.clear();
}

int LAOpen(const char* name, const char* geomfile)
{
    fs::path dir = file(name);
    if (!name || !fs::is_directory(dir))
        return 0;
    Archive a;
    a.name = name;
    a.dir = dir;
    archives[nexthandle] = a;
    return nexthandle++;
}

void LAClose(int handle)
{
    archives.erase(handle);
}

BOOL LAGetFirstFolder(int handle)
{
    Archive* a = archive(handle);
    if (!a)
        return 0;
    a->folders.clear();
    for (const auto& entry : fs::directory_iterator(a->dir))
        if (entry.is_directory())
            a->folders.push_back(entry.path());
    std::sort(a->folders.begin(), a->folders.end());
    a->folder = 0;
    return 1;
}

BOOL LAGetNextFolder(int handle, char** name, char** path)
{
    Archive* a = archive(handle);
    if (!a || a->folder >= a->folders.size())
        return 0;
    const fs::path& folder = a->folders[a->folder++];
    *name = bstr(folder.filename().string());
    *path = bstr(pathin(*a, folder));
    return 1;
}

BOOL LAGetFirstMaterial(int handle, const char* startpath)
{
    Archive* a = archive(handle);
    if (!a)
        return 0;
    a->materials.clear();
    a->material = 0;
    fs::path start = resolve(a->dir, startpath);
    if (!fs::is_directory(start))
        return 0;
    for (const auto& entry : fs::recursive_directory_iterator(start))
        if (ismaterial(entry.path()))
            a->materials.push_back(entry.path());
    std::sort(a->materials.begin(), a->materials.end());
    return 1;
}

BOOL LAGetNextMaterial(int handle, char** name, char** path, char** templatexml)
{
    Archive* a = archive(handle);
    if (!a || a->material >= a->materials.size())
        return 0;
    const fs::path& item = a->materials[a->material++];
    Material material;
    read(item, material);
    *name = bstr(item.filename().string());
    *path = bstr(pathin(*a, item));
    *templatexml = bstr(material.templatexml);
    return 1;
}

BOOL LADelete(int handle, const char* path)
{
    Archive* a = archive(handle);
    fs::path item = a ? resolve(a->dir, path) : fs::path();
    std::error_code error;
    return a && ismaterial(item) && fs::remove(item, error);
}

BOOL LACopy(int handle, const char* sourcepath, const char* destfolder, const char* destname, int externalarchive)
{
    Archive* from = archive(handle);
    Archive* to = archive(externalarchive);
    if (!from || !to || !destname || !*destname)
        return 0;
    fs::path source = resolve(from->dir, sourcepath);
    fs::path dest = resolve(to->dir, destfolder) / destname;
    std::error_code error;
    if (!ismaterial(source) || fs::exists(dest))
        return 0;
    fs::create_directories(dest.parent_path(), error);
    return fs::copy_file(source, dest, error);
}

BOOL LACreateFolder(int handle, const char* szFolderName)
{
    Archive* a = archive(handle);
    std::error_code error;
    return a && fs::create_directory(resolve(a->dir, szFolderName), error);
}

BOOL LAFindMaterial(int handle, const char* search, char** path)
{
    Archive* a = archive(handle);
    *path = nullptr;
    fs::path item = a ? resolve(a->dir, search) : fs::path();
    if (!a || !ismaterial(item))
        return 0;
    *path = bstr(pathin(*a, item));
    return 1;
}

BOOL LAFindFolder(int handle, const char* folder)
{
    Archive* a = archive(handle);
    return a && fs::is_directory(resolve(a->dir, folder));
}

char* LAGetMaterialNameFromPath(int handle, const char* path)
{
    Archive* a = archive(handle);
    fs::path folder = a ? resolve(a->dir, path) : fs::path();
    if (!a || !fs::is_directory(folder))
        return nullptr;
    std::vector<std::string> names;
    for (const auto& entry : fs::directory_iterator(folder))
        if (ismaterial(entry.path()))
            names.push_back(entry.path().filename().string());
    if (names.empty())
        return nullptr;
    return bstr(*std::min_element(names.begin(), names.end()));
}

BOOL LAGetThumbnail(int handle, const char* path, int width, int height, void** hbitmap)
{
    Archive* a = archive(handle);
    Material material;
    *hbitmap = nullptr;
    if (!a || !read(resolve(a->dir, path), material))
        return 0;
    unsigned int color = 0xFF808080;
    for (const auto& p : material.parameters) {
        float r, g, b;
        std::istringstream in(p.second.values);
        if (p.second.type == "rgb" && in >> r >> g >> b) {
            auto channel = [](float v) { return (unsigned int)(std::min(std::max(v, 0.f), 1.f) * 255 + 0.5f); };
            color = 0xFF000000 | channel(r) << 16 | channel(g) << 8 | channel(b);
            break;
        }
    }
    void* graphics;
    if (GdipCreateBitmapFromScan0(width, height, 0, PixelFormat32bppARGB, nullptr, hbitmap) != 0)
        return 0;
    GdipGetImageGraphicsContext(*hbitmap, &graphics);
    GdipGraphicsClear(graphics, color);
    GdipDeleteGraphics(graphics);
    return 1;
}

int MEOpen(const char* sGeometryFile, const char* sArchiveFile, const char* sPath, void* hWnd)
{
    Editor e;
    e.file = resolve(file(sArchiveFile), sPath);
    if (!ismaterial(e.file) || !read(e.file, e.material))
        return 0;
    editors[nexthandle] = e;
    return nexthandle++;
}

void MEClose(int handle)
{
    editors.erase(handle);
}

void MEPaint(int handle)
{
}

BOOL MESave(int handle)
{
    Editor* e = editor(handle);
    return e && write(e->file, e->material);
}

BOOL MEClone(int handle, const char* destfile, const char* destfolder, const char* destname, const char* desttemplateid)
{
    Editor* e = editor(handle);
    if (!e || !destname || !*destname)
        return 0;
    fs::path dest = resolve(file(destfile), destfolder) / destname;
    if (fs::exists(dest) || !fs::is_directory(dest.parent_path()))
        return 0;
    Material copy = e->material;
    copy.templatexml = desttemplateid ? desttemplateid : "";
    return write(dest, copy);
}

BOOL MEGetFloat(int handle, int index, float* r)
{
    return numbers(handle, index, 1, r);
}

BOOL MEGetInt(int handle, int index, int* r)
{
    float value;
    if (!numbers(handle, index, 1, &value))
        return 0;
    *r = (int)value;
    return 1;
}

BOOL MEGetBOOL(int handle, int index, int* r)
{
    return MEGetInt(handle, index, r);
}

BOOL MEGetRGB(int handle, int index, float* r, float* g, float* b)
{
    float values[3];
    if (!numbers(handle, index, 3, values))
        return 0;
    *r = values[0], *g = values[1], *b = values[2];
    return 1;
}

BOOL MEGetXYZ(int handle, int index, float* x, float* y, float* z)
{
    return MEGetRGB(handle, index, x, y, z);
}

BOOL MEGetString(int handle, int index, char** s)
{
    Editor* e = editor(handle);
    *s = nullptr;
    if (!e || !e->material.parameters.count(index))
        return 0;
    *s = bstr(e->material.parameters[index].values);
    return 1;
}

BOOL MESetFloat(int handle, int index, float r)
{
    std::ostringstream out;
    out << r;
    return set(handle, index, "float", out.str());
}

BOOL MESetInt(int handle, int index, int r)
{
    return set(handle, index, "int", std::to_string(r));
}

BOOL MESetBOOL(int handle, int index, int r)
{
    return set(handle, index, "bool", r ? "1" : "0");
}

BOOL MESetRGB(int handle, int index, float r, float g, float b)
{
    return set(handle, index, "rgb", join(r, g, b));
}

BOOL MESetXYZVector(int handle, int index, float x, float y, float z)
{
    return set(handle, index, "xyzvector", join(x, y, z));
}

BOOL MESetXYZPoint(int handle, int index, float x, float y, float z)
{
    return set(handle, index, "xyz", join(x, y, z));
}

BOOL MESetString(int handle, int index, const char* s)
{
    return set(handle, index, "string", s ? s : "");
}

}
