-- 主界面选关条目的配置：以逗号分隔的ItemConfig JSON对象
DataManagerMainSceneSelectItem = [[
{"key": "item01", "sequenceNum": 1, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item01_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item01_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item02", "sequenceNum": 2, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item02_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item02_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item03", "sequenceNum": 3, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item03_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item03_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item04", "sequenceNum": 4, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item04_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item04_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item05", "sequenceNum": 5, "lockType": 1, "itemSkChangeShapePath": "Contents/item/item05_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item05_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item06", "sequenceNum": 6, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item06_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item06_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "moreGame01", "sequenceNum": 10, "lockType": 0},
{"key": "item07", "sequenceNum": 7, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item07_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item07_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item08", "sequenceNum": 8, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item08_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item08_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01},
{"key": "item09", "sequenceNum": 9, "lockType": 0, "itemSkChangeShapePath": "Contents/item/item09_shape.png", "itemSkChangeShapeLianRouPath": "Contents/item/item09_lianrou.png", "itemSkOnMidAniName": "aniMid", "itemPicScale": 0.01}
]]
