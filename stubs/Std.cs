using System;
using System.Runtime.InteropServices;
using System.Text;

// Stand-in for the C runtime and the C++ standard library: operator new, the maps' tree (linked as a
// plain binary tree, with the same node layout), its iterators, and string.
internal partial class Module1 {
	internal static unsafe void* @new(uint size) {
		byte* block = (byte*)Marshal.AllocHGlobal((IntPtr)(int)size);
		for (uint i = 0; i < size; i++) block[i] = 0;
		return block;
	}
	internal static unsafe void* AllocateLarge(uint size) => @new(size);
	internal static unsafe void Deallocate(std.EmployeeNodeAllocator* self, std.EmployeeNode* _Ptr) => Marshal.FreeHGlobal((IntPtr)_Ptr);
	internal static unsafe void Deallocate(std.UserNodeAllocator* self, std.UserNode* _Ptr) => Marshal.FreeHGlobal((IntPtr)_Ptr);

	// A node: left 0, parent 4, right 8, colour 12, is-nil 13 (the head), value from 16.
	static unsafe bool IsNil(int node) => *(sbyte*)(node + 13) != 0;
	// The next node in key order: the right subtree's smallest, else up past the parents left from the right.
	internal static unsafe void TreeNext(int* iterator) {
		int node = *iterator, parent;
		if (!IsNil(*(int*)(node + 8))) {
			for (node = *(int*)(node + 8); !IsNil(*(int*)node); node = *(int*)node) {
			}
		} else {
			while (!IsNil(parent = *(int*)(node + 4)) && node == *(int*)(parent + 8)) node = parent;
			node = parent;
		}
		*iterator = node;
	}
	internal static unsafe void IteratorIncrement(std.EmployeeUncheckedIterator* self) => TreeNext((int*)self);
	internal static unsafe void IteratorIncrement(std.sx* self) => TreeNext((int*)self);
	internal static unsafe void IteratorIncrement(std.sy* self) => TreeNext((int*)self);

	// A map { head 0, size 4 }; the head's parent is the root, its left the smallest, its right the largest.
	internal static unsafe void MapConstruct(void* map, uint nodeSize) {
		byte* head = (byte*)@new(nodeSize);
		head[13] = 1;
		*(int*)map = (int)head;
		MapReset(map);
	}
	internal static unsafe void MapReset(void* map) {
		int* head = *(int**)map;
		head[0] = head[1] = head[2] = (int)head;
		((int*)map)[1] = 0;
	}
	// Links a new node, its int key at 16, under its place in key order.
	internal static unsafe void MapInsertNode(void* map, void* node) {
		int* head = *(int**)map, added = (int*)node, link = head + 1;
		added[0] = added[1] = added[2] = (int)head;
		while (!IsNil(*link)) {
			added[1] = *link;
			link = added[4] < ((int*)*link)[4] ? (int*)*link : (int*)*link + 2;
		}
		*link = (int)added;
		if (head[0] == (int)head || added[4] < ((int*)head[0])[4]) head[0] = (int)added;
		if (head[2] == (int)head || added[4] > ((int*)head[2])[4]) head[2] = (int)added;
		((int*)map)[1]++;
	}
	internal static unsafe void UserMapClear(std.UserMap* self) {
		UserMapEraseSubtree(self, *(std.UserNode**)(*(int*)self + 4));
		MapReset(self);
	}
	internal static unsafe void UserMapCopy(std.UserMap* self, std.UserMap* _Right, std.UserMap._Copy_tag tag) {
		int* head = *(int**)self;
		head[0] = head[1] = head[2] = UserMapCopyNodes(*(int*)(*(int*)_Right + 4), (int)head, (int)head);
		while (!IsNil(*(int*)head[0])) head[0] = *(int*)head[0];
		while (!IsNil(*(int*)(head[2] + 8))) head[2] = *(int*)(head[2] + 8);
		((int*)self)[1] = ((int*)_Right)[1];
	}
	static unsafe int UserMapCopyNodes(int node, int parent, int head) {
		if (IsNil(node)) return head;
		int* copy = (int*)@new((uint)sizeof(std.UserNode));
		copy[1] = parent;
		copy[3] = *(byte*)(node + 12);
		copy[4] = *(int*)(node + 16);
		UserAssign((CSTPUser1*)(copy + 6), (CSTPUser1*)(node + 24));
		copy[0] = UserMapCopyNodes(*(int*)node, (int)copy, head);
		copy[2] = UserMapCopyNodes(*(int*)(node + 8), (int)copy, head);
		return (int)copy;
	}

	// string: the text inline while the capacity at 20 is below 16, else behind the pointer at 0; length at 16.
	static unsafe sbyte* StringData(std.basic_string* self) => *(uint*)((nint)self + 20L) < 16u ? (sbyte*)self : *(sbyte**)self;
	internal static unsafe string StringText(std.basic_string* self) => new string(StringData(self), 0, *(int*)((nint)self + 16L));
	internal static unsafe void StringSet(std.basic_string* self, string text) {
		byte[] bytes = Encoding.Default.GetBytes(text);
		fixed (byte* chars = bytes) StringAssign(self, (sbyte*)chars, (uint)bytes.Length);
	}
	internal static unsafe void StringDestruct(std.basic_string* self) {
		if (*(uint*)((nint)self + 20L) >= 16u) Marshal.FreeHGlobal(*(IntPtr*)self);
		*(int*)((nint)self + 20L) = *(int*)((nint)self + 16L) = *(sbyte*)self = 0;
	}
	internal static unsafe std.basic_string* StringAssign(std.basic_string* self, sbyte* _Ptr, uint _Count) => StringPut(self, 0u, _Ptr, _Count);
	internal static unsafe std.basic_string* StringAppend(std.basic_string* self, sbyte* _Ptr, uint _Count) => StringPut(self, *(uint*)((nint)self + 16L), _Ptr, _Count);
	// Keeps the first chars and puts the new ones after them; these are copied out first, as they may be the string's own.
	static unsafe std.basic_string* StringPut(std.basic_string* self, uint keep, sbyte* text, uint count) {
		byte[] added = new byte[count];
		Marshal.Copy((IntPtr)text, added, 0, (int)count);
		uint* fields = (uint*)self;
		uint length = keep + count;
		if (length > 15u && length > fields[5]) {
			sbyte* buffer = (sbyte*)@new(length + 1u);
			Buffer.MemoryCopy(StringData(self), buffer, length, keep);
			if (fields[5] >= 16u) Marshal.FreeHGlobal((IntPtr)fields[0]);
			fields[0] = (uint)buffer;
			fields[5] = length;
		}
		Marshal.Copy(added, 0, (IntPtr)(StringData(self) + keep), (int)count);
		StringData(self)[length] = 0;
		fields[4] = length;
		return self;
	}
}
