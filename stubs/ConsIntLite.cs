// Stand-in for the ConsIntLite plug-in: only its namespace, which three files import.
namespace ConsIntLite { }
